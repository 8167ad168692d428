/*
 * Describes one provider document entry: its text and description, whether it is required, and an
 * optional attached document id and name.
 */
using System;

namespace Melteria.Masterdata.Web.Pages.Provider.Edit;

public class ProviderDocumentViewModel
{
    public string Text { get; set; }
    public string Description { get; set; }
    public bool Required { get; set; }
    public Guid? Document { get; set; }
    public string DocumentName { get; set; }
}
