/*
 * Writes a workbook and an index.js into the fixture's data folder, posts to /webhook, waits for
 * the webhook's thread, and then checks the files and the database tables it changed.
 */
using OfficeOpenXml;
using Server.System;
using Xunit;

[Collection("Server")]
public class WebhookTests
{
    readonly ServerFixture server;

    public WebhookTests(ServerFixture server)
    {
        this.server = server;
    }

    /// <summary>
    /// Writes the workbook at EXCEL_SQL_URL, one sheet a table: row 1 column names, row 2 type codes,
    /// data from row 5.
    /// </summary>
    void Workbook(string sheet, string[] columns, string[] types, params object[][] rows)
    {
        // EPPlus requires a license context before an ExcelPackage is created.
        ExcelPackage.LicenseContext = LicenseContext.NonCommercial;
        using var package = new ExcelPackage();
        var cells = package.Workbook.Worksheets.Add(sheet).Cells;
        for (int j = 0; j < columns.Length; j++)
        {
            cells[1, j + 1].Value = columns[j];
            cells[2, j + 1].Value = types[j];
            for (int k = 0; k < rows.Length; k++)
                cells[k + 5, j + 1].Value = rows[k][j];
        }
        package.SaveAs(new FileInfo(STATICS.EXCEL_SQL_URL));
    }

    void Webhook()
    {
        Assert.Equal("{\n  \"message\": null,\n  \"status\": 200\n}", server.Post("", "/webhook"));
        // Waits for the webhook's thread so that the assertions see the finished work.
        GItWebhook.thread.Join();
    }

    [Fact]
    public void WebhookRunsTheScriptAndLoadsTheWorkbook()
    {
        var ran = Path.Combine(server.DataFolder, "ran.txt");
        // The script writes ran.txt to a relative path; finding the file in DataFolder shows the
        // script ran in that folder.
        File.WriteAllText(Path.Combine(server.DataFolder, "index.js"), "require('fs').writeFileSync('ran.txt', 'ran');");
        // Id 1 starts as 'old', so the workbook's 'hello' at id 1 shows that the table was
        // replaced rather than appended to.
        server.Execute("TRUNCATE TABLE LOCALIZATION; INSERT INTO LOCALIZATION (id, location, name, text) VALUES (1, 'MainGame', 'old', 'Old');");
        Workbook("LOCALIZATION", new[] { "id", "location", "name", "text" }, new[] { "2", "1", "1", "1" },
            new object[] { 1, "MainGame", "hello", "Hello" },
            new object[] { 7, "MainGame", "bye", "Bye" });

        Webhook();

        Assert.True(File.Exists(ran));
        var rows = new[] { "1|MainGame|hello|Hello", "7|MainGame|bye|Bye" };
        Assert.Equal(rows, server.Query("SELECT * FROM LOCALIZATION ORDER BY id"));
        Assert.Contains("bye", server.Post("{\"cmd\":\"Downlode\",\"enc\":\"S\",\"version\":\"0.0.5\"}"));

        // A second run must run the script again and leave the table unchanged.
        File.Delete(ran);
        Webhook();
        Assert.True(File.Exists(ran));
        Assert.Equal(rows, server.Query("SELECT * FROM LOCALIZATION ORDER BY id"));
    }

    [Fact]
    public void WebhookWritesEachCellInItsColumnAsTyped()
    {
        // The DATETIME value is compared through its ToString form in the query result.
        var since = new DateTime(2026, 1, 2, 3, 4, 5);
        server.Execute("DROP TABLE IF EXISTS Item; CREATE TABLE Item (id INT AUTO_INCREMENT PRIMARY KEY, count INT, sold BOOLEAN, since DATETIME);");
        Workbook("Item", new[] { "id", "count", "sold", "since" }, new[] { "2", "2", "4", "5" },
            new object[] { 1, null, true, since },
            new object[] { 2, null, null, null });

        Webhook();

        // Empty cells become NULL in INT, BOOLEAN and DATETIME columns alike.
        Assert.Equal(new[] { $"1|null|True|{since}", "2|null|null|null" }, server.Query("SELECT * FROM Item ORDER BY id"));
    }

    [Fact]
    public void WebhookOfASheetWithNoTableLeavesTheServerRunning()
    {
        // The sheet names a table that does not exist.
        Workbook("Notes", new[] { "id", "text" }, new[] { "2", "1" }, new object[] { 1, "note" });

        Webhook();

        // After the failed load, isUpdate is false and requests are still answered.
        Assert.False(GItWebhook.isUpdate);
        Assert.Equal(ServerFixture.Ok, server.Post("{\"cmd\":\"Test\",\"enc\":\"S\"}"));
    }
}
