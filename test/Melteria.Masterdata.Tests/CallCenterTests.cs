/*
 * Integration tests for the call reason and call sub-reason pages. Each test signs in as admin,
 * then posts the Razor dialog forms through the shared factory, using field names the page model
 * binds, such as CallReason.Text. It then checks the result in two ways: what the pages render,
 * and what is stored, read either through the DbContext or through the app service that
 * WithServiceAsync resolves.
 */
using System.Net;
using Melteria.Masterdata.CallCenter;
using Microsoft.EntityFrameworkCore;

namespace Melteria.Masterdata.Tests;

/// <summary>
/// Every class in this collection shares one MasterdataFactory and so one database, and xUnit does
/// not run them in parallel. Rows therefore persist across tests, and lookups by text rely on no
/// other test storing the same text.
/// </summary>
[Collection(MasterdataCollection.Name)]
public class CallCenterTests
{
    private readonly MasterdataFactory factory;

    public CallCenterTests(MasterdataFactory factory) => this.factory = factory;

    [Fact]
    public async Task Call_reason_dialog_creates_loads_and_updates()
    {
        var client = await factory.SignInAsync("admin");
        const string dialog = "/CallCenter/CallReasons/CreateEditModal";

        var created = await MasterdataFactory.PostFormAsync(client, dialog, new() { ["CallReason.Text"] = "Billing question", ["CallReason.Comment"] = "invoices" });
        // The create answer is 204 No Content and has no body, so the new row's id is read back
        // from the database. SingleAsync throws if the text matches no row or more than one.
        var id = await factory.WithServiceAsync<MasterdataDbContext, Guid>(db => db.CallReasons.Where(r => r.Text == "Billing question").Select(r => r.Id).SingleAsync());
        var loaded = await client.GetStringAsync($"{dialog}?Id={id}");
        // Posting with Id in both the query and the form edits the existing reason instead of
        // adding one. The GetAsync below proves this by reading the changed text and comment under
        // the same id.
        var updated = await MasterdataFactory.PostFormAsync(client, $"{dialog}?Id={id}", new() { ["Id"] = id.ToString(), ["CallReason.Text"] = "Billing", ["CallReason.Comment"] = "changed" });
        var stored = await factory.WithServiceAsync<ICallReasonAppService, CallReasonDto>(service => service.GetAsync(id));

        Assert.Equal(HttpStatusCode.NoContent, created.StatusCode);
        Assert.Contains("value=\"Billing question\"", loaded);
        Assert.Equal(HttpStatusCode.NoContent, updated.StatusCode);
        Assert.Equal(("Billing", "changed"), (stored.Text, stored.Comment));
    }

    [Fact]
    public async Task Sub_reason_dialog_shows_and_stores_its_parent()
    {
        var client = await factory.SignInAsync("admin");
        var parent = await factory.WithServiceAsync<ICallReasonAppService, CallReasonDto>(service => service.CreateAsync(new() { Text = "Complaint" }));
        // The dialog opened with CallReasonId is the create form for a sub-reason under that
        // parent.
        var dialog = $"/CallCenter/CallSubReasons/CreateEditModal?CallReasonId={parent.Id}";

        var opened = await client.GetStringAsync(dialog);
        await MasterdataFactory.PostFormAsync(client, dialog, new() { ["CallSubReason.CallReasonId"] = parent.Id.ToString(), ["CallSubReason.Text"] = "Late delivery" });
        var id = await factory.WithServiceAsync<MasterdataDbContext, Guid>(db => db.CallSubReasons.Where(r => r.CallReasonId == parent.Id).Select(r => r.Id).SingleAsync());
        // This URL carries only the sub-reason's Id, so the parent name the page shows must come
        // from the stored CallReasonId.
        var edited = await client.GetStringAsync($"/CallCenter/CallSubReasons/CreateEditModal?Id={id}");

        Assert.Contains("id=\"parentName\" value=\"Complaint\"", opened);
        Assert.Contains("id=\"parentName\" value=\"Complaint\"", edited);
        Assert.Contains("value=\"Late delivery\"", edited);
    }

    [Fact]
    public async Task Sub_reason_index_names_the_parent_only_when_one_is_given()
    {
        var client = await factory.SignInAsync("admin");
        var parent = await factory.WithServiceAsync<ICallReasonAppService, CallReasonDto>(service => service.CreateAsync(new() { Text = "Refund" }));

        var withParent = await client.GetStringAsync($"/CallCenter/CallSubReasons?CallReasonId={parent.Id}");
        var withoutParent = await client.GetStringAsync("/CallCenter/CallSubReasons");
        // Guid.Empty is expected to render like a missing CallReasonId: an empty first breadcrumb
        // followed by the list title.
        var emptyParent = await client.GetStringAsync($"/CallCenter/CallSubReasons?CallReasonId={Guid.Empty}");

        Assert.Contains("<li class=\"breadcrumb-item\">Refund</li>", withParent);
        Assert.Contains("<li class=\"breadcrumb-item\"></li><li class=\"breadcrumb-item\">Call sub reasons</li>", withoutParent);
        Assert.Contains("<li class=\"breadcrumb-item\"></li><li class=\"breadcrumb-item\">Call sub reasons</li>", emptyParent);
    }
}
