/*
 * Title list page for Masterdata.Title holders; GET only renders it.
 */
using Microsoft.AspNetCore.Authorization;

namespace Melteria.Masterdata.Web.Pages.Title;

[Authorize("Masterdata.Title")]
public class IndexModel : MasterdataPageModel
{
    public void OnGet()
    {
    }
}
