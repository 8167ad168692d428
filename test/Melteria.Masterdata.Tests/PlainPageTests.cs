/*
 * Renders the list and log pages as a signed-in user and checks the returned HTML for expected
 * substrings. Each case fetches one URL and looks for the page title plus any query values the
 * page must echo back, such as a country name, a parent id or a create-modal link. A second theory
 * signs in as two different users and checks that the upload button appears for one and not the
 * other.
 */
namespace Melteria.Masterdata.Tests;

[Collection(MasterdataCollection.Name)]
public class PlainPageTests
{
    /// <summary>
    /// Supplied by xUnit through the constructor because of the Collection attribute, so every test
    /// here uses the same factory and signed-in clients come from it.
    /// </summary>
    private readonly MasterdataFactory factory;

    public PlainPageTests(MasterdataFactory factory) => this.factory = factory;

    /// <summary>
    /// Every string after the URL must occur in the page. The first is the title, and the rest are
    /// values passed in the query that the page has to render. For Region, the escaped sequence is
    /// a literal backslash-u0026, so it matches the ampersand as the page writes it inside its
    /// script, not a raw ampersand.
    /// </summary>
    [Theory]
    [InlineData("/Category", "Categories")]
    [InlineData("/Classification", "Classifications")]
    [InlineData("/Country", "Countries")]
    [InlineData("/Currency", "Currencies")]
    [InlineData("/IdentityType", "Identity types")]
    [InlineData("/MainPriceList", "Main price lists")]
    [InlineData("/Nationality", "Nationalities")]
    [InlineData("/Provider", "Providers")]
    [InlineData("/ProviderCategory", "Provider categories")]
    [InlineData("/Service", "Services")]
    [InlineData("/ServiceGroup", "Service groups", "/ServiceGroup/CreateEditModal")]
    [InlineData("/ServiceType", "Service types", "/ServiceType/CreateEditModal")]
    [InlineData("/Title", "Titles", "/Title/CreateEditModal")]
    [InlineData("/CancelReason", "Cancel reasons", "/CancelReason/CreateEditModal")]
    [InlineData("/DiscountReason", "Discount reasons", "/DiscountReason/CreateEditModal")]
    [InlineData("/RefundReason", "Refund reasons", "/RefundReason/CreateEditModal")]
    [InlineData("/CallCenter/CallReasons", "Call reasons", "/CallCenter/CallReasons/CreateEditModal")]
    [InlineData("/CallCenter/CallTypes", "Call types", "/CallCenter/CallTypes/CreateEditModal")]
    [InlineData("/State?CountryId=33333333-3333-3333-3333-333333333333&CountryName=Egypt", "States", "Egypt", "value=\"33333333-3333-3333-3333-333333333333\"")]
    [InlineData("/City?CountryName=Egypt&StateName=Giza", "Cities", "Egypt", "Giza")]
    [InlineData("/Region?CityName=Dokki&StateName=Giza&CountryName=Egypt&CityId=11111111-1111-1111-1111-111111111111", "Regions", "Dokki", "Giza", "Egypt", "/Region/CreateEditModal?CityId=11111111-1111-1111-1111-111111111111\\u0026CityName=Dokki")]
    [InlineData("/CoveragePlan/CoveragePlanLogs?Id=22222222-2222-2222-2222-222222222222&Name=Gold", "Coverage plan logs", "Gold", "22222222-2222-2222-2222-222222222222")]
    [InlineData("/MainPriceList/MainPriceListLogs?Name=Retail", "Main price list logs", "Retail")]
    [InlineData("/MainPriceListService?MainPriceListName=Retail", "Main price list services", "Retail")]
    [InlineData("/ModalityService?ModalityName=MRI", "Modality services", "MRI")]
    [InlineData("/Provider/Logs?Name=North%20Clinic", "Provider logs", "North Clinic")]
    public async Task Plain_page_renders_its_title_and_bound_values(string url, params string[] expected)
    {
        var client = await factory.SignInAsync("admin");

        var html = await client.GetStringAsync(url);

        // Assert.Contains on strings is an ordinal substring test, so casing and HTML encoding
        // must match exactly what the page writes.
        Assert.All(expected, text => Assert.Contains(text, html));
    }

    [Theory]
    [InlineData("/Service")]
    [InlineData("/ModalityService")]
    public async Task Services_page_offers_its_upload_dialog_only_with_the_upload_permission(string url)
    {
        // Each call signs in separately, so the two fetches use different users and their own
        // cookies.
        var admin = await (await factory.SignInAsync("admin")).GetStringAsync(url);
        var clerk = await (await factory.SignInAsync("clerk")).GetStringAsync(url);

        // The button is matched by its id attribute, so a renamed id would make the admin check
        // fail, while the clerk check would still pass.
        Assert.Contains("id=\"btnUpload\"", admin);
        Assert.DoesNotContain("id=\"btnUpload\"", clerk);
    }
}
