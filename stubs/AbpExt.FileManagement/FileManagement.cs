// Stand-in for AbpExt.FileManagement (not served): the file service contract and DTOs the module
// calls. Its implementation comes with the coverage plan upload.
using Volo.Abp.Application.Services;
using Volo.Abp.Content;

namespace AbpExt.FileManagement.Files
{
    public interface IFilesAppService : IApplicationService
    {
        Task<FilesDto> UploadAsync(IRemoteStreamContent file);

        Task<FilesDto> CreateAsync(CreateUpdateFilesDto input);
    }

    public class FilesDto
    {
        public Guid Id { get; set; }
        public string FileName { get; set; }
        public string OriginalName { get; set; }
        public string ContentType { get; set; }
    }

    public class CreateUpdateFilesDto
    {
        public string FilePath { get; set; }
        public string OriginalName { get; set; }
        public string ContentType { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
    }
}

namespace AbpExt.FileManagement.Documents
{
    public class DocumentDto
    {
        public string DocumentName { get; set; }
        public int NumberOfFiles { get; set; }
        public List<string> DownloadTokens { get; set; } = [];

        public string GetFirstDownloadToken() => DownloadTokens.FirstOrDefault();
    }
}
