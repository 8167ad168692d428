/*
 * Renders the identity type page, gated on the identity type default permission.
 */
using Microsoft.AspNetCore.Authorization;

namespace Melteria.Masterdata.Web.Pages.IdentityType;

[Authorize(MasterdataPermissions.IdentityType.Default)]
public class IndexModel : MasterdataPageModel
{
    public void OnGet()
    {

    }
}
