/*
 * Tests for the coverage plan edit, preview, accept, read and file download flow. StorePlanAsync
 * seeds each plan directly in the database, with a fixed provider, product and contact and
 * optional JSON for eligibility rules and health-up ranks. Tests post form fields named teState.*
 * and pass a handler name (Preview or Accept) as the last argument of PostFormAsync. The client
 * does not follow redirects, so each test reads the Location header itself and then fetches that
 * page.
 */
using System.Net;
using System.Text.RegularExpressions;
using Melteria.Masterdata.Providers;
using Newtonsoft.Json.Linq;

namespace Melteria.Masterdata.Tests;

[Collection(MasterdataCollection.Name)]
public class CoveragePlanTests
{
    private readonly MasterdataFactory factory;

    public CoveragePlanTests(MasterdataFactory factory) => this.factory = factory;

    [Fact]
    public async Task Edit_page_renders_a_stored_plan()
    {
        var client = await factory.SignInAsync("admin");
        // The eligibility rules are stored as JSON with nested Text objects, and the edit page
        // renders Text.Text into a textarea.
        var plan = await StorePlanAsync("{\"Text\":{\"Text\":\"Staff only\"},\"Additional\":{\"Text\":\"Ages 18+\"}}");

        var html = await client.GetStringAsync($"/CoveragePlan/Edit?id={plan.Id}");

        // The seeded ContactName fills the teState.ContactInfo.Name input, and ProviderType.Clinic
        // appears as the selected option with value 1.
        Assert.Contains("name=\"teState.ContactInfo.Name\" type=\"text\" value=\"Mona Adel\"", html);
        Assert.Contains("<option selected=\"selected\" value=\"1\">Clinic</option>", html);
        Assert.Contains(">Staff only</textarea>", html);
        Assert.Contains($"formaction=\"/CoveragePlan/Edit?id={plan.Id}&amp;handler=Accept\"", html);
    }

    [Fact]
    public async Task Preview_keeps_the_posted_form_and_shows_it_with_accept()
    {
        var client = await factory.SignInAsync("admin");
        var plan = await StorePlanAsync(null);

        // The Preview handler answers with a redirect to the preview page instead of rendering it.
        // The page it redirects to must still hold the posted values.
        var posted = await MasterdataFactory.PostFormAsync(client, $"/CoveragePlan/Edit?id={plan.Id}",
            new() { ["teState.CoveragePlanId"] = plan.Id.ToString(), ["teState.ContactInfo.Name"] = "Layla Hassan" }, "Preview");
        var preview = await client.GetStringAsync(posted.Headers.Location!.OriginalString);

        Assert.Equal(HttpStatusCode.Redirect, posted.StatusCode);
        Assert.StartsWith("/CoveragePlan/Edit/Preview?status=GoPreview", posted.Headers.Location.OriginalString);
        Assert.Contains("<dd>Layla Hassan</dd>", preview);
        // The preview repeats each posted value as a hidden input, so that its Accept form posts
        // the same state again.
        Assert.Contains("<input type=\"hidden\" name=\"teState.ContactInfo.Name\" value=\"Layla Hassan\" />", preview);
        Assert.Contains($"action=\"/CoveragePlan/Edit?id={plan.Id}&amp;handler=Accept\"", preview);
    }

    [Fact]
    public async Task Accept_stores_every_part_and_the_read_page_shows_them()
    {
        var client = await factory.SignInAsync("admin");
        var plan = await StorePlanAsync(null);

        // Indexed names such as SelectedProviders[0].Code bind list items. The date is posted as
        // an ISO 8601 UTC string.
        var accepted = await AcceptAsync(client, plan.Id, new()
        {
            ["teState.ContactInfo.Name"] = "Layla Hassan",
            ["teState.ConcessionPage.When"] = "On admission",
            ["teState.ConcessionPage.SelectedProviders[0].Code"] = "NC1",
            ["teState.ConcessionPage.SelectedProviders[0].Name"] = "North Clinic",
            ["teState.EligibilityRules.Text.Text"] = "Employees only",
            ["teState.EligibilityRulesDluc"] = "2026-12-01T00:00:00Z",
            ["teState.CoveragePlanDocuments[0].DocumentName"] = "benefits.pdf",
            ["teState.CoveragePlanDocuments[0].NumberOfFiles"] = "1",
        });
        var read = await client.GetStringAsync(accepted.Headers.Location!.OriginalString);

        // After a successful Accept, the response redirects to the read page for the same plan id.
        Assert.Equal($"/CoveragePlan/Read/Preview?id={plan.Id}", accepted.Headers.Location.OriginalString);
        Assert.Contains("<dd>Layla Hassan</dd>", read);
        Assert.Contains("<dd>On admission </dd>", read);
        Assert.Contains("<li>NC1 North Clinic</li>", read);
        Assert.Contains("<p>Employees only</p>", read);
        Assert.Contains("<li>benefits.pdf (1)</li>", read);
    }

    [Fact]
    public async Task Accept_and_the_footer_submit_of_the_rendered_form_keep_the_health_up_ranks_as_shown_or_changed()
    {
        var client = await factory.SignInAsync("admin");
        var plan = await StorePlanAsync(null, "[{\"Name\":\"Bronze\",\"Rank\":1},{\"Name\":\"Silver\",\"Rank\":2}]");
        var html = await client.GetStringAsync($"/CoveragePlan/Edit?id={plan.Id}");
        // Collects each input's name and value from the rendered form. The pattern matches only
        // tags where name comes before value. DistinctBy keeps the first input of each name, so
        // ToDictionary does not throw when a name appears more than once.
        var fields = Regex.Matches(html, "<input[^>]*name=\"([^\"]+)\"[^>]*value=\"([^\"]*)\"")
            .DistinctBy(match => match.Groups[1].Value).ToDictionary(match => match.Groups[1].Value, match => match.Groups[2].Value);
        // Finds the footer Submit button by the save icon that follows its formaction, then
        // HTML-decodes the URL so that &amp; becomes & again.
        var footerSubmit = WebUtility.HtmlDecode(Regex.Match(html, "formaction=\"([^\"]+)\">\\s*<i class=\"fas fa-save\"></i>\\s*Submit").Groups[1].Value);

        // The first Accept posts the fields exactly as rendered, so the ranks must survive the
        // round trip unchanged.
        await MasterdataFactory.PostFormAsync(client, $"/CoveragePlan/Edit?id={plan.Id}", fields, "Accept");
        var kept = await client.GetStringAsync($"/CoveragePlan/Read/Preview?id={plan.Id}");
        fields["teState.CompanyHealthUpRules.Ranks[1].Name"] = "Gold";
        // The footer formaction is posted directly, with the second rank renamed to Gold. The
        // first rank must stay Bronze.
        var submitted = await client.PostAsync(footerSubmit, new FormUrlEncodedContent(fields));
        var changed = await client.GetStringAsync(submitted.Headers.Location!.OriginalString);

        Assert.Contains("<li>1 Bronze</li>", kept);
        Assert.Contains("<li>2 Silver</li>", kept);
        Assert.Contains("<li>1 Bronze</li>", changed);
        Assert.Contains("<li>2 Gold</li>", changed);
        Assert.Equal($"/CoveragePlan/Read/Preview?id={plan.Id}", submitted.Headers.Location.OriginalString);
    }

    [Fact]
    public async Task Accept_without_eligibility_rules_leaves_them_as_they_were()
    {
        var client = await factory.SignInAsync("admin");
        var plan = await StorePlanAsync("{\"Text\":{\"Text\":\"Staff only\"}}");

        // No eligibility rule fields are posted, and the stored "Staff only" text must still show
        // afterwards.
        await AcceptAsync(client, plan.Id, new() { ["teState.ContactInfo.Name"] = "Layla Hassan" });
        var read = await client.GetStringAsync($"/CoveragePlan/Read/Preview?id={plan.Id}");

        Assert.Contains("<dd>Layla Hassan</dd>", read);
        Assert.Contains("<p>Staff only</p>", read);
    }

    [Fact]
    public async Task Uploaded_benefits_file_recorded_on_a_plan_downloads_from_the_edit_page_link()
    {
        var client = await factory.SignInAsync("admin");
        var plan = await StorePlanAsync(null);

        // Uploads a three-byte file with no extra form fields. The JSON answer's fileName is the
        // token that is later recorded in DownloadTokens.
        var response = await MasterdataFactory.PostFileAsync(client, "/CoveragePlan/Upload", new MemoryStream([7, 0, 7]), "lock.xlsx", []);
        var fileName = (string)JObject.Parse(await response.Content.ReadAsStringAsync())["fileName"];
        await AcceptAsync(client, plan.Id, new()
        {
            ["teState.CoveragePlanDocuments[0].DocumentName"] = "lock.xlsx",
            ["teState.CoveragePlanDocuments[0].DownloadTokens[0]"] = fileName,
        });
        var href = Regex.Match(await client.GetStringAsync($"/CoveragePlan/Edit?id={plan.Id}"), "class=\"file-name-out\" href=\"([^\"]+)\"").Groups[1].Value;
        // The href comes from HTML, so it is decoded before it is requested.
        var download = await client.GetAsync(WebUtility.HtmlDecode(href));
        // A token that was never uploaded must give 404.
        var unknown = await client.GetAsync("/CoveragePlan/Edit/DownloadTempFile?types=CoveragePlanTempFile&dloctoken=none.xlsx");

        Assert.Equal([7, 0, 7], await download.Content.ReadAsByteArrayAsync());
        Assert.Equal("lock.xlsx", download.Content.Headers.ContentDisposition!.FileName);
        Assert.Equal(HttpStatusCode.NotFound, unknown.StatusCode);
    }

    /// <summary>
    /// Adds the plan id to the caller's dictionary, which changes that dictionary, then posts to
    /// the Accept handler of the edit page.
    /// </summary>
    private Task<HttpResponseMessage> AcceptAsync(HttpClient client, Guid planId, Dictionary<string, string> fields)
    {
        fields["teState.CoveragePlanId"] = planId.ToString();
        return MasterdataFactory.PostFormAsync(client, $"/CoveragePlan/Edit?id={planId}", fields, "Accept");
    }

    /// <summary>
    /// Saves a plan and returns the same tracked entity, so callers read the key it was stored with
    /// from plan.Id. A null eligibilityRules or healthUpRanks leaves that column empty.
    /// </summary>
    private Task<CoveragePlans.CoveragePlan> StorePlanAsync(string eligibilityRules, string healthUpRanks = null) =>
        factory.WithServiceAsync<MasterdataDbContext, CoveragePlans.CoveragePlan>(async db =>
        {
            var plan = new CoveragePlans.CoveragePlan
            {
                ProviderType = ProviderType.Clinic, ProductName = "Gold Care", ProdYear = 2026,
                ContactName = "Mona Adel", EligibilityRules = eligibilityRules, EligibilityRulesDluc = new DateTime(2026, 1, 1),
                HealthUpRanks = healthUpRanks
            };
            db.Add(plan);
            await db.SaveChangesAsync();
            return plan;
        });
}
