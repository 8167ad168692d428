/*
 * Nationality page for holders of the Masterdata.Nationality permission; GET only renders it.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Localization;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;

namespace Melteria.Masterdata.Web.Pages.Nationality;

[Authorize("Masterdata.Nationality")]
public class IndexModel : MasterdataPageModel
{
    public void OnGet()
    {

    }
}
