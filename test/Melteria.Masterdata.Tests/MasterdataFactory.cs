using System.Net;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;

namespace Melteria.Masterdata.Tests;

/// <summary>All tests share one host: queued jobs go to the one job storage that the process has.</summary>
[CollectionDefinition(Name)]
public class MasterdataCollection : ICollectionFixture<MasterdataFactory>
{
    public const string Name = "Masterdata host";
}

/// <summary>The real host on its own temporary SQLite file.</summary>
public class MasterdataFactory : WebApplicationFactory<Program>
{
    private readonly string databasePath = Path.Combine(Path.GetTempPath(), $"masterdata-{Guid.NewGuid():N}.db");

    public string FilesFolder { get; } = Path.Combine(Path.GetTempPath(), $"masterdata-files-{Guid.NewGuid():N}");

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseSetting("ConnectionStrings:Default", $"Data Source={databasePath};Pooling=false");
        builder.UseSetting("Abp:Telemetry:IsEnabled", "false");
        builder.UseSetting("FileManagement:Folder", FilesFolder);
        // The clerk may also open the services pages, and a reader may only list additional info types.
        builder.UseSetting("Users:clerk:4", "Masterdata.ModalityService");
        builder.UseSetting("Users:clerk:5", "Masterdata.Service");
        builder.UseSetting("Users:reader:0", "Masterdata.AdditionalInfoType");
    }

    public HttpClient CreateAnonymousClient() => CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });

    public async Task<HttpClient> SignInAsync(string userName)
    {
        var client = CreateAnonymousClient();
        var response = await PostFormAsync(client, "/Account/Login", new() { ["UserName"] = userName });
        Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
        return client;
    }

    /// <summary>Opens the page for its antiforgery token, then posts the fields to it.</summary>
    public static async Task<HttpResponseMessage> PostFormAsync(HttpClient client, string url, Dictionary<string, string> fields, string handler = null)
    {
        var page = await client.GetStringAsync(url);
        fields["__RequestVerificationToken"] = Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
        var target = handler == null ? url : url + (url.Contains('?') ? "&" : "?") + "handler=" + handler;
        return await client.PostAsync(target, new FormUrlEncodedContent(fields));
    }

    /// <summary>Posts a file as the multipart form of the page, with the page's antiforgery token.</summary>
    public static async Task<HttpResponseMessage> PostFileAsync(HttpClient client, string url, Stream file, string fileName, Dictionary<string, string> fields, string fileField = "FormFile")
    {
        var page = await client.GetStringAsync(url);
        var form = new MultipartFormDataContent
        {
            { new StringContent(Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value), "__RequestVerificationToken" }
        };
        foreach (var (name, value) in fields)
        {
            form.Add(new StringContent(value), name);
        }
        if (file != null)
        {
            form.Add(new StreamContent(file), fileField, fileName);
        }
        return await client.PostAsync(url, form);
    }

    /// <summary>Runs work with a service of the host in a scope of its own.</summary>
    public async Task<TResult> WithServiceAsync<TService, TResult>(Func<TService, Task<TResult>> work)
    {
        using var scope = Services.CreateScope();
        return await work(scope.ServiceProvider.GetRequiredService<TService>());
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        File.Delete(databasePath);
        if (Directory.Exists(FilesFolder))
        {
            Directory.Delete(FilesFolder, true);
        }
    }
}
