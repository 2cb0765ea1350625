/*
 * Drives AddUser and Downlode through the shared server, and checks the results in the shared
 * database or by calling the Downlode service directly.
 */
using Server.System;
using System.Text.Json;
using Xunit;

[Collection("Server")]
public class ServiceTests
{
    readonly ServerFixture server;

    public ServiceTests(ServerFixture server)
    {
        this.server = server;
    }

    [Fact]
    public void AddUserAddsTheUser()
    {
        // Records the highest Id, or 0 when the table is empty, so only the rows this test adds
        // are checked.
        var last = server.Query("SELECT COALESCE(MAX(Id), 0) FROM UserSQL")[0];

        Assert.Equal(ServerFixture.Ok, server.Post("{\"cmd\":\"AddUser\",\"enc\":\"S\",\"NickName\":\"O'Neil\",\"count\":\"1\"}"));
        // Without a NickName, the row reads back with an empty NickName rather than NULL.
        Assert.Equal(ServerFixture.Ok, server.Post("{\"cmd\":\"AddUser\",\"enc\":\"S\",\"count\":\"2\"}"));

        Assert.Equal(new[] { "O'Neil|1", "|2" }, server.Query($"SELECT NickName, count FROM UserSQL WHERE Id > {last} ORDER BY Id"));
    }

    [Fact]
    public void DownlodeAnswersTheMainGameRows()
    {
        // Rows of two locations are inserted so that only the two MainGame rows should come back,
        // in id order: hello, then bye.
        server.Execute("DELETE FROM LOCALIZATION; INSERT INTO LOCALIZATION (location, name, text) VALUES ('MainGame', 'hello', 'Hello'), ('Other', 'other', 'Other'), ('MainGame', 'bye', 'Bye');");

        var plain = server.Post("{\"cmd\":\"Downlode\",\"enc\":\"S\",\"version\":\"0.0.5\"}");
        var root = JsonDocument.Parse(plain).RootElement;
        // Version 0.0.5 steps to 0.0.6, and data holds the row array as a JSON string.
        Assert.Equal("0.0.6", root.GetProperty("version").GetString());
        var rows = JsonDocument.Parse(root.GetProperty("data").GetString()).RootElement;
        Assert.Equal(new[] { "hello", "bye" }, rows.EnumerateArray().Select(row => row.GetProperty("name").GetString()));

        // Version "9" gets the same reply as 0.0.5.
        Assert.Equal(plain, server.Post("{\"cmd\":\"Downlode\",\"enc\":\"S\",\"version\":\"9\"}"));
    }

    [Fact]
    public void DownlodeAnswersTheRequestOfItsOwnThread()
    {
        var service = ProtocolProcessor.services[Protocol.Downlode];
        service.Requst("{\"version\":\"0.0.1\"}");
        // The other thread's request for 0.0.3 must not replace this thread's pending 0.0.1, so
        // Process answers 0.0.2.
        var other = new Thread(() => service.Requst("{\"version\":\"0.0.3\"}"));
        other.Start();
        other.Join();

        Assert.Contains("\"0.0.2\"", service.Process());
    }

    /// <summary>
    /// Each version from "" to 0.0.4 steps to the next; data is null until 0.0.4, which gets an
    /// empty string.
    /// </summary>
    [Theory]
    [InlineData("", "0.0.1", null)]
    [InlineData("0.0.1", "0.0.2", null)]
    [InlineData("0.0.2", "0.0.3", null)]
    [InlineData("0.0.3", "0.0.4", null)]
    [InlineData("0.0.4", "0.0.5", "")]
    public void DownlodeStepsToTheNextVersion(string version, string next, string data)
    {
        // The doubled braces in the interpolated string produce the literal JSON braces.
        var root = JsonDocument.Parse(server.Post($"{{\"cmd\":\"Downlode\",\"enc\":\"S\",\"version\":\"{version}\"}}")).RootElement;

        Assert.Equal(next, root.GetProperty("version").GetString());
        Assert.Equal(data, root.GetProperty("data").GetString());
    }
}
