/*
 * Tests for the simple lookup dialogs, the state list, delete and export API, and the region
 * dialog. The Theory runs the same create-then-update check for each lookup page against its
 * table. IdOfAsync finds rows with raw SQL, which avoids needing the entity type of each lookup.
 * State tests create their rows through the dialog and read them back through /api/app/state.
 */
using System.Net;
using Melteria.Masterdata.Region;
using Microsoft.EntityFrameworkCore;
using MiniExcelLibs;
using Newtonsoft.Json.Linq;

namespace Melteria.Masterdata.Tests;

[Collection(MasterdataCollection.Name)]
public class LookupTests
{
    /// <summary>
    /// All theory cases attach their rows to this one country. Because it collects rows from
    /// several tests, the state list and export tests use fresh country ids instead.
    /// </summary>
    private static readonly Guid CountryId = Guid.Parse("33333333-3333-3333-3333-333333333333");

    private readonly MasterdataFactory factory;

    public LookupTests(MasterdataFactory factory) => this.factory = factory;

    [Theory]
    [InlineData("CancelReason", "CancelReasons")]
    [InlineData("DiscountReason", "DiscountReasons")]
    [InlineData("RefundReason", "RefundReasons")]
    [InlineData("ServiceGroup", "ServiceGroups")]
    [InlineData("ServiceType", "ServiceTypes")]
    [InlineData("Title", "Titles")]
    [InlineData("State", "States")]
    public async Task Lookup_dialog_creates_then_updates(string lookup, string table)
    {
        var client = await factory.SignInAsync("admin");
        var dialog = $"/{lookup}/CreateEditModal?CountryId={CountryId}";

        var created = await MasterdataFactory.PostFormAsync(client, dialog, new() { [$"{lookup}.Name"] = "First " + lookup, [$"{lookup}.CountryId"] = CountryId.ToString() });
        var id = await IdOfAsync(table, "First " + lookup);
        // The update URL is the create URL with &Id appended, and the form repeats Id and
        // CountryId.
        var updated = await MasterdataFactory.PostFormAsync(client, $"{dialog}&Id={id}", new() { ["Id"] = id.ToString(), [$"{lookup}.Name"] = "Second " + lookup, [$"{lookup}.CountryId"] = CountryId.ToString() });
        var loaded = await client.GetStringAsync($"{dialog}&Id={id}");

        Assert.Equal(HttpStatusCode.NoContent, created.StatusCode);
        Assert.Equal(HttpStatusCode.NoContent, updated.StatusCode);
        Assert.Contains($"value=\"Second {lookup}\"", loaded);
        // The new name resolves to the same id. That proves the row was updated, not duplicated,
        // and SingleAsync would throw if two rows had that name.
        Assert.Equal(id, await IdOfAsync(table, "Second " + lookup));
    }

    [Fact]
    public async Task State_list_filters_by_country_and_name_and_deletes()
    {
        var client = await factory.SignInAsync("admin");
        var otherCountry = Guid.NewGuid();
        await CreateStateAsync(client, otherCountry, "Giza");
        await CreateStateAsync(client, CountryId, "Giza");
        await CreateStateAsync(client, CountryId, "Aswan");

        // "Giza" exists under both countries. Filtering by otherCountry and the prefix "Gi" must
        // return only that country's row.
        var filtered = await ListStatesAsync(client, $"countryId={otherCountry}&name=Gi");
        // The row's id is taken from the JSON list and deleted through the REST endpoint.
        // Afterwards the other country lists nothing.
        var deleted = await client.DeleteAsync($"/api/app/state/{filtered[0]["id"]}");
        var remaining = await ListStatesAsync(client, $"countryId={otherCountry}");

        Assert.Equal(["Giza"], filtered.Select(state => (string)state["name"]));
        Assert.Equal(HttpStatusCode.OK, deleted.StatusCode);
        Assert.Empty(remaining);
    }

    [Fact]
    public async Task State_export_returns_the_listed_states_as_a_spreadsheet()
    {
        var client = await factory.SignInAsync("admin");
        var country = Guid.NewGuid();
        await CreateStateAsync(client, country, "Luxor");
        await CreateStateAsync(client, country, "Qena");

        // A fresh country, so the export holds exactly the two states created above.
        var response = await client.GetAsync($"/api/app/state/export?countryId={country}");
        // useHeaderRow turns the first sheet row into keys, which is why cells are read as
        // row["Name"].
        var rows = MiniExcel.Query(await response.Content.ReadAsStreamAsync(), useHeaderRow: true).Cast<IDictionary<string, object>>();

        Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", response.Content.Headers.ContentType!.MediaType);
        Assert.Equal(["Luxor", "Qena"], rows.Select(row => (string)row["Name"]));
    }

    [Fact]
    public async Task Region_dialog_creates_and_updates_a_region_of_its_city()
    {
        var client = await factory.SignInAsync("admin");
        var cityId = Guid.NewGuid();
        // The city id is a fresh random Guid and is not stored by this test. CityName travels only
        // in the query string.
        var dialog = $"/Region/CreateEditModal?CityId={cityId}&CityName=Dokki";

        await MasterdataFactory.PostFormAsync(client, dialog, new() { ["CityId"] = cityId.ToString(), ["Region.RegionName"] = "Mesaha" });
        // The region table names its column RegionName, so the default "Name" column is
        // overridden.
        var id = await IdOfAsync("Regions", "Mesaha", "RegionName");
        await MasterdataFactory.PostFormAsync(client, $"{dialog}&Id={id}", new() { ["Id"] = id.ToString(), ["CityId"] = cityId.ToString(), ["Region.RegionName"] = "Mesaha Square" });
        var stored = await factory.WithServiceAsync<IRegionAppService, RegionDto>(service => service.GetAsync(id));

        Assert.Equal((cityId, "Mesaha Square"), (stored.CityId, stored.RegionName));
    }

    /// <summary>
    /// The table and column are put straight into the SQL text, while the name goes in as parameter
    /// {0}. The doubled braces leave a literal {0} in the interpolated string. EF Core's
    /// SqlQueryRaw for a scalar type reads a column named Value, hence the alias.
    /// </summary>
    private Task<Guid> IdOfAsync(string table, string name, string column = "Name") =>
        factory.WithServiceAsync<MasterdataDbContext, Guid>(db =>
            db.Database.SqlQueryRaw<Guid>($"SELECT Id AS Value FROM {table} WHERE {column} = {{0}}", name).SingleAsync());

    private static async Task CreateStateAsync(HttpClient client, Guid country, string name) =>
        await MasterdataFactory.PostFormAsync(client, $"/State/CreateEditModal?CountryId={country}", new() { ["State.Name"] = name, ["State.CountryId"] = country.ToString() });

    /// <summary>
    /// The list endpoint returns a paged object, and its rows are under "items".
    /// </summary>
    private static async Task<List<JToken>> ListStatesAsync(HttpClient client, string query) =>
        JObject.Parse(await client.GetStringAsync("/api/app/state?" + query))["items"]!.ToList();
}
