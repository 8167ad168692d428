using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Melteria.Masterdata.Web.Pages.CoveragePlan.Edit;

/// <summary>
/// Answers a coverage plan document by its download token, the name under which the file service stored it.
/// </summary>
[Authorize]
public class DownloadTempFileModel : MasterdataPageModel
{
    public async Task<IActionResult> OnGetAsync(string dloctoken)
    {
        var file = await FilesAppService.DownloadAsync(dloctoken);
        return file is null ? NotFound() : Download(file);
    }
}
