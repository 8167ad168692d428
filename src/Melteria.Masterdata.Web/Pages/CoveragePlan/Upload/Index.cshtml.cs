using Microsoft.AspNetCore.Mvc.RazorPages;
using Melteria.Masterdata.Localization;

namespace Melteria.Masterdata.Web.Pages.CoveragePlan.Upload;

public class IndexModel : MasterdataPageModel
{
    public IndexModel()
    {
    }

    /// <summary>
    /// Renders only the modal form; the view sets Layout to null.
    /// </summary>
    public void OnGet()
    {

    }

}
