/*
 * Service type page for Masterdata.ServiceType holders; GET only renders it.
 */
using Microsoft.AspNetCore.Authorization;

namespace Melteria.Masterdata.Web.Pages.ServiceType;

[Authorize("Masterdata.ServiceType")]
public class IndexModel : MasterdataPageModel
{
    public void OnGet()
    {
    }
}
