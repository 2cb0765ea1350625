using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

/// <summary>
/// One server for all tests: Program's start registers each service once per process.
/// </summary>
public class ServerFixture : IDisposable
{
    readonly WebApplicationFactory<Program> factory = new WebApplicationFactory<Program>();
    readonly HttpClient client;

    public ServerFixture()
    {
        client = factory.CreateClient();
    }

    public string Post(string body, string path = "/")
    {
        var response = client.PostAsync(path, new StringContent(body)).Result;
        return response.Content.ReadAsStringAsync().Result;
    }

    public void Dispose()
    {
        client.Dispose();
        factory.Dispose();
    }
}

[CollectionDefinition("Server")]
public class ServerCollection : ICollectionFixture<ServerFixture> { }
