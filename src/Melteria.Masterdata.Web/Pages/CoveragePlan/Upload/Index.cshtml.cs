/*
 * Serves the upload page on GET; on POST, it wraps the bound form file as remote stream content,
 * passes it to UploadFileAsync and returns that call's result as JSON.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Volo.Abp.Content;
using Melteria.Masterdata.Localization;

namespace Melteria.Masterdata.Web.Pages.CoveragePlan.Upload;

public class IndexModel : MasterdataPageModel
{
    public IndexModel()
    {
    }

    public void OnGet()
    {

    }

    /// <summary>
    /// Filled by model binding from the posted form; OnPostAsync forwards its stream, file name and
    /// content type unchanged.
    /// </summary>
    [BindProperty]
    public IFormFile FormFile { get; set; }

    /// <summary>Stores the posted sheet and answers with its stored record.</summary>
    public async Task<IActionResult> OnPostAsync() =>
        new JsonResult(await UploadFileAsync(new RemoteStreamContent(FormFile.OpenReadStream(), FormFile.FileName, FormFile.ContentType)));

}
