/*
 * Razor page that accepts a posted file and passes it to the service app service's UploadAsync,
 * for callers meeting the Masterdata.Service.Upload policy.
 */
using Melteria.Masterdata.Service;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using Volo.Abp.Content;

namespace Melteria.Masterdata.Web.Pages.Service.Upload;

[Authorize("Masterdata.Service.Upload")]
public class IndexModel(IServiceServiceAppService appService) : MasterdataPageModel
{
    [BindProperty]
    public IFormFile? FormFile { get; set; }
    private IServiceServiceAppService AppService { get; set; } = appService;

    public async Task OnPostAsync()
    {
        // If no file is posted, the handler does nothing and the page renders again.
        if (FormFile != null)
        {
            var remoteStreamContent = new RemoteStreamContent(FormFile.OpenReadStream(), FormFile.FileName, FormFile.ContentType);
            await AppService.UploadAsync(remoteStreamContent);
        }
    }

}
