/*
 * Carries the text of a note between layers.
 */
namespace Melteria.Shared.Dto;

public class NoteDto
{
    public string Text { get; set; }
}
