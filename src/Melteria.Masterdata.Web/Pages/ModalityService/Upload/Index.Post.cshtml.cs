/*
 * Forwards an uploaded services file to the modality service import. With no file the handler does
 * nothing. Because the handler returns no result, the page is rendered again in both cases.
 */
using System.Threading.Tasks;
using Melteria.Masterdata.ModalityService;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using Volo.Abp.Content;

namespace Melteria.Masterdata.Web.Pages.ModalityService.Upload;

[Authorize("Masterdata.ModalityService.Upload")]
public partial class IndexModel : MasterdataPageModel
{
    [BindProperty]
    public IFormFile FormFile { get; set; }
    private IModalityServiceAppService ModalityServiceAppService { get; set; }
    public IndexModel(
        IModalityServiceAppService modalityServiceAppService
        )
    {
        ModalityServiceAppService = modalityServiceAppService;
    }
    
    public async Task OnPostAsync()
    {
        if (FormFile != null)
        {
            // The file's stream, name and content type are wrapped without a fixed length, and
            // disposeStream: true lets the content dispose the stream.
            await ModalityServiceAppService.UploadAsync(new RemoteStreamContent(FormFile.OpenReadStream(), FormFile.FileName, FormFile.ContentType, null, disposeStream: true));
        }

    }
}
