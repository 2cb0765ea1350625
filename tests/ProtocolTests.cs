/*
 * Posts raw bodies to the shared server through the fixture and checks the reply's status, its
 * encoding, and the error answers.
 */
using System.Text.Json;
using Xunit;

[Collection("Server")]
public class ProtocolTests
{
    readonly ServerFixture server;

    public ProtocolTests(ServerFixture server)
    {
        this.server = server;
    }

    [Fact]
    public void TestAnswersStatus200()
    {
        Assert.Equal(ServerFixture.Ok, server.Post("{\"cmd\":\"Test\",\"enc\":\"S\"}"));
    }

    [Fact]
    public void ReplyIsEncodedAsTheRequestSays()
    {
        // An enc of "X" is answered in plain text, just as "S" is.
        Assert.Equal(ServerFixture.Ok, server.Post("{\"cmd\":\"Test\",\"enc\":\"X\"}"));
        var reply = server.Post("{\"cmd\":\"Test\",\"enc\":\"T\"}");
        // With enc "T", the reply is exactly Crypto.Encrypt of the plain reply and decrypts back
        // to it.
        Assert.Equal(new Crypto().Encrypt(ServerFixture.Ok), reply);
        Assert.Equal(ServerFixture.Ok, new Crypto().Decrypt(reply));
    }

    /// <summary>
    /// An unknown cmd answers 404, while an unparsable body or a missing enc answers status -1 with
    /// the exception message.
    /// </summary>
    [Theory]
    [InlineData("{\"cmd\":\"Nope\",\"enc\":\"S\"}", 404, "Protocol is Not found.")]
    [InlineData("not json", -1, "is an invalid JSON literal")]
    [InlineData("{\"cmd\":\"Test\"}", -1, "The given key was not present in the dictionary.")]
    public void BadRequestAnswersAnError(string body, int status, string message)
    {
        var root = JsonDocument.Parse(server.Post(body)).RootElement;
        Assert.Equal(status, root.GetProperty("status").GetInt32());
        Assert.Contains(message, root.GetProperty("message").GetString());
    }
}
