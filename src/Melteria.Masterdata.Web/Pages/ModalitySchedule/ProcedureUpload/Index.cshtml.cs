/*
 * Uploads a procedure schedule file for one modality. GET renders the form, and POST streams the
 * posted file to the procedure schedule service under the modality id taken from the query.
 */
using System.Threading.Tasks;
using Melteria.Masterdata.ModalityProcedureSchedule;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using Volo.Abp.Content;
using System;

namespace Melteria.Masterdata.Web.Pages.ModalitySchedule.ProcedureUpload;

[Authorize("Masterdata.ModalityProcedureSchedule.Upload")]
public class IndexModel : MasterdataPageModel
{
    /// <summary>
    /// Bound from the query on GET and on POST, so the post keeps the modality it was opened for.
    /// </summary>
    [BindProperty(SupportsGet = true)]
    public Guid ModalityId { get; set; }
    [BindProperty]
    public IFormFile FormFile { get; set; }
   
    private readonly IModalityProcedureScheduleAppService AppService;
    
    public IndexModel(IModalityProcedureScheduleAppService appService)
    {
        AppService = appService;
    }
    
    public void OnGet()
    {

    }
    /// <summary>
    /// Returns no result, so the page renders again after the upload.
    /// </summary>
    public async Task OnPostAsync()
    {
        if (FormFile != null)
        {
            // The upload is scoped to the modality id bound from the query; with no file posted
            // nothing is sent.
            await AppService.UploadAsync(ModalityId, new RemoteStreamContent(FormFile.OpenReadStream(), FormFile.FileName, FormFile.ContentType, null, disposeStream: true));
        }

    }

}
