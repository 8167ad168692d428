/*
 * Service page for Masterdata.Service holders; GET only renders it.
 */
using Microsoft.AspNetCore.Authorization;

namespace Melteria.Masterdata.Web.Pages.Service;

[Authorize("Masterdata.Service")]
public class IndexModel : MasterdataPageModel
{
    public void OnGet()
    {
    }
}
