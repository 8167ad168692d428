/*
 * Renders the masterdata page for any authenticated user.
 */
using Microsoft.AspNetCore.Authorization;

namespace Melteria.Masterdata.Web.Pages.Masterdata;

[Authorize]
public class IndexModel : MasterdataPageModel
{
    public void OnGet()
    {

    }
}
