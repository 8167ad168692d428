/*
 * Drives the provider edit page, its file downloads, the provider extra-inputs widget and the
 * additional-info-type API end to end through an in-memory server. Providers are seeded straight
 * through the DbContext and read back through the provider app service, so each test can compare
 * the HTTP results with the stored state. Edits are posted the way the page's script would post
 * them: a JSON `updateDto` form field built from the stored DTO and overlaid with the values the
 * page rendered. Small helpers send JSON requests and read the names from list results.
 */
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Melteria.Masterdata.Enums;
using Melteria.Masterdata.Providers;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Melteria.Masterdata.Tests;

[Collection(MasterdataCollection.Name)]
public class ProviderTests
{
    private readonly MasterdataFactory factory;

    public ProviderTests(MasterdataFactory factory) => this.factory = factory;

    [Fact]
    public async Task Edit_page_renders_the_provider_and_its_post_changes_a_field_and_a_branch_and_keeps_the_rest()
    {
        var client = await factory.SignInAsync("admin");
        var provider = await StoreProviderAsync();
        var page = $"/Provider/Edit?id={provider.Id}";

        var html = await client.GetStringAsync(page);
        // Starts from the stored DTO so fields the page does not render, such as Branches, are
        // posted back unchanged and only the overlaid fields differ.
        var update = JObject.Parse(JsonConvert.SerializeObject(await GetProviderAsync(provider.Id)));
        // As Index.js does: the page's own text, number and password fields, an empty one as null.
        foreach (Match input in Regex.Matches(html, "<input type=\"(?:text|number|password)\"[^>]*name=\"Model\\.model\\.(\\w+)\"[^>]*>"))
        {
            var value = Regex.Match(input.Value, "value=\"([^\"]*)\"").Groups[1].Value;
            update[input.Groups[1].Value] = value == "" ? null : value;
        }
        update["NameEn"] = "North Hospital Group";
        // Index 1 is the second branch in the order GetAsync returns them. The assertion below
        // expects that to be the branch stored with "Street 0", while the first keeps "Street 1".
        update["Branches"]![1]!["AddressLine"] = "Nile Street 5";
        // The null arguments mean no file is attached, and `documents` is an empty JSON array so
        // no document list is sent.
        var posted = await MasterdataFactory.PostFileAsync(client, page, null, null, new()
        {
            ["updateDto"] = update.ToString(),
            ["documents"] = "[]"
        });
        var stored = await GetProviderAsync(provider.Id);

        Assert.Contains("<h1 id=\"patientname_info\" class=\"patient_header_info javascript_mood\">North Hospital</h1>", html);
        Assert.Contains("value=\"East\" id=\"branch-name\"", html);
        // The Giza value comes from the ProviderLookup that StoreProviderAsync seeds together with
        // the provider.
        Assert.Contains("data-name='Giza'", html);
        Assert.Equal(HttpStatusCode.Redirect, posted.StatusCode);
        Assert.Equal("North Hospital Group", stored.NameEn);
        Assert.Equal(["Street 1", "Nile Street 5"], stored.Branches.Select(branch => branch.AddressLine));
        // These are the values seeded in StoreProviderAsync. Matching them after the post shows
        // that round-tripping the rendered inputs did not blank or reformat them, for example
        // 250000.75 staying exact as a decimal.
        Assert.Equal((250000.75m, 14m, "311122233300003", "EINV-9", "ERP-44", "deltaportal"),
            (stored.MaximumAnnualLimit, stored.DeductionTaxPercentage, stored.TaxId, stored.EinvoiceIntegrationCode, stored.ERPIntegrationCode, stored.PortalLoginUserName));
        // The password is read from the entity in a fresh scope, so the check is made against the
        // stored column.
        Assert.Equal("delta-secret", await factory.WithServiceAsync<MasterdataDbContext, string>(async db =>
            (await db.Set<Providers.Provider>().SingleAsync(entity => entity.Id == provider.Id)).PortalLoginPassword));
    }

    [Fact]
    public async Task Contract_file_and_a_document_posted_with_the_provider_download_from_their_rendered_links()
    {
        var client = await factory.SignInAsync("admin");
        var provider = await StoreProviderAsync();
        var page = $"/Provider/Edit?id={provider.Id}";

        // The third element is the multipart field name that carries the file, so one post fills
        // the contract file and the other adds a document. Each post sends the DTO as it is
        // currently stored, so nothing else changes.
        foreach (var (content, name, field) in new[] { ("%PDF-1.4 contract", "contract.pdf", "File"), ("licence scan", "licence.png", "DocumentsFiles") })
        {
            await MasterdataFactory.PostFileAsync(client, page, new MemoryStream(Encoding.ASCII.GetBytes(content)), name,
                new() { ["updateDto"] = JsonConvert.SerializeObject(await GetProviderAsync(provider.Id)) }, field);
        }
        var html = await client.GetStringAsync(page);
        // Finds the first element that has the given attribute text directly before its href,
        // HTML-decodes the href so entities such as &amp; in its query become real separators, and
        // returns the downloaded body.
        async Task<string> FollowAsync(string pattern) =>
            await client.GetStringAsync(WebUtility.HtmlDecode(Regex.Match(html, pattern + " href=\"([^\"]+)\"").Groups[1].Value));

        Assert.Equal("%PDF-1.4 contract", await FollowAsync("class=\"downloadContractFile\""));
        Assert.Equal("licence scan", await FollowAsync("<a title=\"licence.png\""));
    }

    [Fact]
    public async Task Extra_inputs_widget_renders_the_inputs_with_their_options_and_nothing_for_an_empty_id()
    {
        var client = await factory.SignInAsync("admin");
        var provider = await StoreProviderAsync();
        // The int type argument is the row count that SaveChangesAsync returns.
        await factory.WithServiceAsync<MasterdataDbContext, int>(db =>
        {
            // A dropdown with one visible and one hidden option. Only "A+" should render, and
            // "Old" must be absent.
            db.Add(new ProviderExtraInput
            {
                ProviderId = provider.Id, FieldName = "Blood type", FieldType = InputTypeEnum.DropDown,
                DDLOptions = [new() { OptionId = 1, OptionValue = "A+" }, new() { OptionId = 2, OptionValue = "Old", IsHidden = true }]
            });
            // A hidden input with no type set, which the widget renders as a hidden HTML input
            // whose id ends in a number.
            db.Add(new ProviderExtraInput { ProviderId = provider.Id, FieldName = "Internal code", IsHidden = true });
            return db.SaveChangesAsync();
        });

        var widget = await client.GetStringAsync($"/Widgets/ProviderExtraInputs?providerId={provider.Id}");
        var empty = await client.GetStringAsync($"/Widgets/ProviderExtraInputs?providerId={Guid.Empty}");

        // The plus sign shows up as &#x2B; because the Razor view HTML-encodes option text.
        Assert.Contains("<option value=\"1\">A&#x2B;</option>", widget);
        Assert.DoesNotContain("Old", widget);
        Assert.Matches("<input type=\"hidden\" id=\"extra-input-\\d+\" name=\"Internal code\" />", widget);
        // An empty Guid is expected to produce no inputs at all.
        Assert.DoesNotContain("<input", empty);
    }

    [Fact]
    public async Task Additional_info_types_are_filtered_created_updated_and_deleted()
    {
        var client = await factory.SignInAsync("admin");
        const string api = "/api/app/additional-info-type";
        // The returned JSON object is kept so its generated id can build the PUT and DELETE URLs.
        var nationalId = await SendAsync(client, HttpMethod.Post, api, new { name = "National ID", validationRegex = "^[0-9]{10}$", userObligatoriness = 1 });
        await SendAsync(client, HttpMethod.Post, api, new { name = "Passport", userObligatoriness = 0 });

        // "Pass" is a partial name, so this checks that the filter matches a substring: it finds
        // Passport but not National ID.
        var byName = await ListAsync(client, "name=Pass");
        var byObligatoriness = await ListAsync(client, "userObligatoriness=1");
        // Moving the record to obligatoriness 2 makes the following filter return only the renamed
        // entry.
        await SendAsync(client, HttpMethod.Put, $"{api}/{nationalId["id"]}", new { name = "National ID card", userObligatoriness = 2 });
        var updated = await ListAsync(client, "userObligatoriness=2");
        var deleted = await client.DeleteAsync($"{api}/{nationalId["id"]}");
        var remaining = await ListAsync(client, "");

        Assert.Equal(["Passport"], byName);
        Assert.Equal(["National ID"], byObligatoriness);
        Assert.Equal(["National ID card"], updated);
        Assert.Equal(HttpStatusCode.OK, deleted.StatusCode);
        Assert.DoesNotContain("National ID card", remaining);
    }

    [Fact]
    public async Task Additional_info_types_are_created_and_updated_only_with_those_permissions()
    {
        var reader = await factory.SignInAsync("reader");
        const string api = "/api/app/additional-info-type";
        // Created by the admin, so the reader has a record to target and to list.
        var stored = await SendAsync(await factory.SignInAsync("admin"), HttpMethod.Post, api, new { name = "Insurance card" });

        var created = await reader.PostAsync(api, new StringContent("{\"name\":\"Copy\"}", Encoding.UTF8, "application/json"));
        var updated = await reader.PutAsync($"{api}/{stored["id"]}", new StringContent("{\"name\":\"Changed\"}", Encoding.UTF8, "application/json"));

        Assert.Equal(HttpStatusCode.Forbidden, created.StatusCode);
        Assert.Equal(HttpStatusCode.Forbidden, updated.StatusCode);
        // The reader may still list, and the unchanged name shows that the forbidden PUT did not
        // touch the record.
        Assert.Equal(["Insurance card"], await ListAsync(reader, "name=Insurance"));
    }

    /// <summary>
    /// The status code is not checked: the body is always parsed as a JSON object, so a non-JSON
    /// error body makes JObject.Parse throw.
    /// </summary>
    private static async Task<JObject> SendAsync(HttpClient client, HttpMethod method, string url, object body)
    {
        var response = await client.SendAsync(new HttpRequestMessage(method, url)
        {
            Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json")
        });
        return JObject.Parse(await response.Content.ReadAsStringAsync());
    }

    /// <summary>
    /// Reads the `items` array of the paged result and yields only each item's name. An empty query
    /// lists everything.
    /// </summary>
    private static async Task<IEnumerable<string>> ListAsync(HttpClient client, string query) =>
        JObject.Parse(await client.GetStringAsync("/api/app/additional-info-type?" + query))["items"]!.Select(item => (string)item["name"]!);

    /// <summary>
    /// Goes through the app service rather than HTTP, so it returns the DTO as the service maps it
    /// from storage.
    /// </summary>
    private Task<Provider.ProviderDto> GetProviderAsync(Guid id) =>
        factory.WithServiceAsync<Provider.IProviderAppService, Provider.ProviderDto>(service => service.GetAsync(id));

    /// <summary>
    /// Seeds one provider with two active branches and one City lookup in a single SaveChanges. It
    /// returns the tracked entity, whose Id is set once the save completes.
    /// </summary>
    private Task<Providers.Provider> StoreProviderAsync() =>
        factory.WithServiceAsync<MasterdataDbContext, Providers.Provider>(async db =>
        {
            var provider = new Providers.Provider
            {
                NameEn = "North Hospital", MaximumAnnualLimit = 250000.75m, DeductionTaxPercentage = 14, TaxId = "311122233300003",
                EinvoiceIntegrationCode = "EINV-9", ERPIntegrationCode = "ERP-44", PortalLoginUserName = "deltaportal", PortalLoginPassword = "delta-secret",
                Branches =
                [
                    new() { NameAr = "East", AddressLine = "Street 1", CityName = "Giza", IsActive = true },
                    new() { NameAr = "Main", AddressLine = "Street 0", CityName = "Cairo", IsActive = true }
                ]
            };
            db.Add(provider);
            db.Add(new ProviderLookup { Kind = "City", Name = "Giza" });
            await db.SaveChangesAsync();
            return provider;
        });
}
