/*
 * Plain view models for coverage plan document entries.
 */
namespace Melteria.Masterdata.Web.Pages.CoveragePlan.Create;

using System;
using System.Collections.Generic;

public class DocumentsViewModel
{
    public Guid? ProviderId { get; set; }          // for Provider docs
    public string? Text { get; set; }
    public string? Description { get; set; }
    public bool Required { get; set; }
    public Guid? Document { get; set; }            // selected file id
    public string? DocumentName { get; set; }      // optional display
}

/// <summary>
/// Every member is init-only, and Documents has no initializer, so it is null unless set when the
/// object is created.
/// </summary>
public class ProviderDocumentsDtoViewModel
{
    public List<ProviderDocumentDtoViewModel> Documents { get; init; }
    public bool SuspendJobOrder { get; init; }
    public bool SuspendReportingProcess { get; init; }
    public bool SuspendDeliveryProcess { get; init; }
}

public sealed class ProviderDocumentDtoViewModel
{
    public string? Text { get; init; }
    public string? Description { get; init; }
    public bool Required { get; init; }
    public Guid? Document { get; init; }
    /// <summary>
    /// Unlike the other members it has a setter, so it can be filled in after construction.
    /// </summary>
    public string? DocumentName { get; set; }    // optional
}
