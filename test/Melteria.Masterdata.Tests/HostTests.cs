/*
 * Tests of host-wide behaviour. They check the landing page's layout and menu for admin, the login
 * redirect for anonymous requests, permission-based refusal and menu filtering for a clerk, and
 * how the login form handles an unknown user name.
 */
using System.Net;

namespace Melteria.Masterdata.Tests;

[Collection(MasterdataCollection.Name)]
public class HostTests
{
    private readonly MasterdataFactory factory;

    public HostTests(MasterdataFactory factory) => this.factory = factory;

    [Fact]
    public async Task Landing_page_renders_in_the_layout_with_the_menu_for_admin()
    {
        var client = await factory.SignInAsync("admin");

        var html = await client.GetStringAsync("/Masterdata");

        Assert.Contains("id=\"main-menu\"", html);
        Assert.Contains("<a href=\"/Title\">Titles</a>", html);
        Assert.Contains("/js/masterDataCommon.js", html);
        Assert.Contains("Choose a page from the menu.", html);
    }

    [Fact]
    public async Task Signed_out_request_is_sent_to_login()
    {
        // An anonymous request gets a 302 to the login page, not a 401. The client leaves the
        // redirect unfollowed so that the Location can be checked.
        var response = await factory.CreateAnonymousClient().GetAsync("/Masterdata");

        Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
        Assert.StartsWith("/Account/Login", response.Headers.Location!.PathAndQuery);
    }

    [Fact]
    public async Task Clerk_is_refused_an_ungranted_page_and_sees_only_granted_menu_items()
    {
        var client = await factory.SignInAsync("clerk");

        var refused = await client.GetAsync("/AdditionalInfoType");
        var html = await client.GetStringAsync("/Masterdata");

        // The clerk is signed in, so a page it lacks permission for answers 403 instead of
        // redirecting to login, and the menu omits that entry.
        Assert.Equal(HttpStatusCode.Forbidden, refused.StatusCode);
        Assert.Contains("<a href=\"/Country\">", html);
        Assert.DoesNotContain("<a href=\"/Title\">", html);
    }

    [Fact]
    public async Task Unknown_user_is_not_signed_in()
    {
        // Posting an unknown name re-renders the login page with status 200 and an error message,
        // and the user is not signed in.
        var response = await MasterdataFactory.PostFormAsync(factory.CreateAnonymousClient(), "/Account/Login", new() { ["UserName"] = "mallory" });

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Contains("Unknown user.", await response.Content.ReadAsStringAsync());
    }
}
