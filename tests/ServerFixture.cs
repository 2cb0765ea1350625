using Microsoft.AspNetCore.Mvc.Testing;
using MySql.Data.MySqlClient;
using Server.System;
using Xunit;

/// <summary>
/// One server for all tests: Program's start registers each service once per process.
/// </summary>
public class ServerFixture : IDisposable
{
    public const string Ok = "{\n  \"status\": 200\n}";
    readonly WebApplicationFactory<Program> factory;
    readonly HttpClient client;
    /// <summary>
    /// remoteUrl, the data repository's folder; the workbook is EXCEL_SQL_URL, Data.xlsx in it.
    /// </summary>
    public readonly string DataFolder = Directory.CreateTempSubdirectory().FullName;

    public ServerFixture()
    {
        Environment.SetEnvironmentVariable("remoteUrl", DataFolder);
        Environment.SetEnvironmentVariable("EXCEL_SQL_URL", Path.Combine(DataFolder, "Data.xlsx"));
        factory = new WebApplicationFactory<Program>();
        client = factory.CreateClient();
    }

    public string Post(string body, string path = "/")
    {
        var response = client.PostAsync(path, new StringContent(body)).Result;
        return response.Content.ReadAsStringAsync().Result;
    }

    public void Execute(string sql)
    {
        using var connection = new MySqlConnection(STATICS.SQL_URL);
        connection.Open();
        new MySqlCommand(sql, connection).ExecuteNonQuery();
    }

    /// <summary>
    /// Each row as its values joined by "|", a NULL as "null".
    /// </summary>
    public List<string> Query(string sql)
    {
        using var connection = new MySqlConnection(STATICS.SQL_URL);
        connection.Open();
        using var reader = new MySqlCommand(sql, connection).ExecuteReader();
        var rows = new List<string>();
        while (reader.Read())
            rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => reader.IsDBNull(i) ? "null" : reader.GetValue(i).ToString())));
        return rows;
    }

    public void Dispose()
    {
        client.Dispose();
        factory.Dispose();
        Directory.Delete(DataFolder, true);
    }
}

[CollectionDefinition("Server")]
public class ServerCollection : ICollectionFixture<ServerFixture> { }
