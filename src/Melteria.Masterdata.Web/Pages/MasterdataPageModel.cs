/*
 * Base for masterdata Razor pages: it localizes with MasterdataResource, maps with the web
 * module's mapper, and offers upload and download helpers built on the file management service.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using AbpExt.FileManagement.Files;
using Melteria.Masterdata.Localization;
using Volo.Abp.Application.Services;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using Volo.Abp.Content;

namespace Melteria.Masterdata.Web.Pages;

public abstract class MasterdataPageModel : AbpPageModel
{
    /// <summary>
    /// Resolved on first access, so pages that never handle files never resolve the service.
    /// </summary>
    protected IFilesAppService FilesAppService =>
        LazyServiceProvider.LazyGetRequiredService<IFilesAppService>();

    protected MasterdataPageModel()
    {
        LocalizationResourceType = typeof(MasterdataResource);
        ObjectMapperContext = typeof(MasterdataWebModule);
    }

    protected async Task<FilesDto> UploadFileAsync(IRemoteStreamContent file)
    {
        var uploadDto = await FilesAppService.UploadAsync(file);
        // UploadAsync stores the content first; CreateAsync then records it with the stored name
        // as path and an empty code and description, and that record is returned.
        var fileCreateDto = new CreateUpdateFilesDto() {
            FilePath = uploadDto.FileName,
            OriginalName = uploadDto.OriginalName,
            ContentType = uploadDto.ContentType,
            Code = string.Empty,
            Description = string.Empty,
        };
        var fileDto = await FilesAppService.CreateAsync(fileCreateDto);

        return fileDto;
    }

    /// <summary>Answers a stored file as an attachment under its own name and content type.</summary>
    protected FileStreamResult Download(IRemoteStreamContent file) =>
        base.File(file.GetStream(), string.IsNullOrEmpty(file.ContentType) ? "application/octet-stream" : file.ContentType, file.FileName);
}
