/*
 * Service group page for Masterdata.ServiceGroup holders; GET only renders it.
 */
using Microsoft.AspNetCore.Authorization;

namespace Melteria.Masterdata.Web.Pages.ServiceGroup;

[Authorize("Masterdata.ServiceGroup")]
public class IndexModel : MasterdataPageModel
{
    public void OnGet()
    {
    }
}
