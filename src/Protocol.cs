/// <summary>
/// Command ids that requests name in cmd; Downlode is 100.
/// </summary>
public enum Protocol
{
    Test,
    AddUser,
    Downlode = 100
}
