/*
 * Error code strings, each made of the module name, a colon, then the case.
 */
namespace Melteria.Masterdata;

public static class MasterdataDomainErrorCodes
{
    public const string UploadOrDownloadInProgress = "Masterdata:UploadOrDownloadInProgress";
}
