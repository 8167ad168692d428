// Stand-in for ABP's account module (not served): signs in a user that the host's configuration
// lists under "Users", with a cookie.
using System.Security.Claims;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Volo.Abp.Authorization;

namespace Volo.Abp.Account;

public class LoginModel(PermissionStore permissionStore) : PageModel
{
    [BindProperty(SupportsGet = true)]
    public string ReturnUrl { get; set; }

    [BindProperty]
    public string UserName { get; set; }

    public bool Failed { get; set; }

    public void OnGet()
    {
    }

    public async Task<IActionResult> OnPostAsync()
    {
        // Signs in with a user name alone and no password, unlike ABP's account module, which
        // checks credentials.
        if (string.IsNullOrWhiteSpace(UserName) || !permissionStore.UserExists(UserName))
        {
            Failed = true;
            return Page();
        }
        var identity = new ClaimsIdentity([new Claim(ClaimTypes.Name, UserName)], CookieAuthenticationDefaults.AuthenticationScheme);
        await HttpContext.SignInAsync(CookieAuthenticationDefaults.AuthenticationScheme, new ClaimsPrincipal(identity));
        return LocalRedirect(Url.IsLocalUrl(ReturnUrl) ? ReturnUrl : "~/Masterdata");
    }
}
