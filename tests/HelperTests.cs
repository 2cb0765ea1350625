/*
 * Checks the Crypto and UserSQL helpers directly, without the server.
 */
using Server.SQL;
using Xunit;

public class HelperTests
{
    readonly Crypto crypto = new Crypto();

    [Fact]
    public void DecryptOfPlainTextIsEmpty()
    {
        // Decrypting a request whose enc is "T" yields an empty string.
        Assert.Equal("", crypto.Decrypt("{\"cmd\":\"Test\",\"enc\":\"T\"}"));
    }

    [Fact]
    public void CompressGivesLowercaseHexThatDecompressReadsBehindAPrefix()
    {
        var hex = crypto.Compress("Hello, Hello, Hello");

        // The compressed form is lowercase hex, and Decompress reads it only after a "0x" prefix.
        Assert.Matches("^[0-9a-f]+$", hex);
        Assert.Equal("Hello, Hello, Hello", crypto.Decompress("0x" + hex));
    }

    [Fact]
    public void SHA256HashGivesUppercaseHexWithDashes()
    {
        // "abc" is the standard SHA-256 test input; the digest comes back as uppercase byte pairs
        // joined by dashes.
        Assert.Equal("BA-78-16-BF-8F-01-CF-EA-41-41-40-DE-5D-AE-22-23-B0-03-61-A3-96-17-7A-9C-B4-10-FF-61-F2-00-15-AD", crypto.SHA256Hash("abc"));
    }

    [Fact]
    public void RegularExpressionDecryptionUndoesEncryption()
    {
        var encrypted = Crypto.RegularExpressionEncryption("12000,");

        // For this input a leading "z" is added and the comma becomes "_".
        Assert.Equal("z12000_", encrypted);
        Assert.Equal("12000,", Crypto.RegularExpressionDecryption(encrypted));
        // A longer number also survives the round trip.
        Assert.Equal("12000000,", Crypto.RegularExpressionDecryption(Crypto.RegularExpressionEncryption("12000000,")));
    }

    [Fact]
    public void SqlNamesTheTableWritesEmptyAsNullAndDoublesQuotes()
    {
        var sql = new UserSQL();

        // The table is named after the class, an empty string is written as null, the quote in
        // O'Neil is doubled, and the numeric key 1 is quoted as '1'.
        Assert.Equal("UPDATE UserSQL SET NickName='O''Neil', count=null WHERE Id='1';", sql.sqlUpdate(new[] { "NickName", "count" }, new object[] { "O'Neil", "" }, new[] { "Id" }, new object[] { 1 }));
        // In a WHERE clause an empty value becomes IS NULL, and conditions are joined by AND.
        Assert.Equal("SELECT NickName FROM UserSQL WHERE NickName='O''Neil' AND count IS NULL;", sql.sqlSelect(new[] { "NickName" }, new[] { "NickName", "count" }, new object[] { "O'Neil", "" }));
        Assert.Equal("DELETE FROM UserSQL WHERE NickName='O''Neil' AND count IS NULL;", sql.sqlDelete(new[] { "NickName", "count" }, new object[] { "O'Neil", "" }));
    }
}
