/*
 * Names the location values that rows can be read for.
 */
namespace Server.SQL
{
    public enum Location
    {
        MainGame
    }
}
