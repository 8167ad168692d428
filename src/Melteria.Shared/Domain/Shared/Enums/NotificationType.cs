/*
 * Reasons for a notification: no file was given, or the file type was wrong.
 */
namespace Melteria.Shared.Domain.Shared.Enums;

public enum NotificationType
{
    NoFile,
    WrongFileType
}
