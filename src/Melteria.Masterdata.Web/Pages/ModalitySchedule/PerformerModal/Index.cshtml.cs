/*
 * Holds the bound fields of the performer schedule modal: Id, which also binds from the query on
 * GET, and Item, which binds only from a post.
 */
using System;
using System.Collections.Generic;
using Melteria.Masterdata.ModalityPerformerSchedule;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace Melteria.Masterdata.Web.Pages.ModalitySchedule.PerformerModal;

public partial class IndexModel : MasterdataPageModel
{
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }
    [BindProperty]
    public ModalityPerformerScheduleDto? Item { get; set; }
}
