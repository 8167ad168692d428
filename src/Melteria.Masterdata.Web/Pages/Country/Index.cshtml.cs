/*
 * Country list page; GET does no work beyond the policy check.
 */
namespace Melteria.Masterdata.Web.Pages.Country;

using Microsoft.AspNetCore.Authorization;

[Authorize("Masterdata.Country")]
public class IndexModel : MasterdataPageModel
{
    public void OnGet()
    {

    }
}
