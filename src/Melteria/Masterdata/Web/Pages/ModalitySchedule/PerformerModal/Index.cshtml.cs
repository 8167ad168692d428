using System;
using System.Collections.Generic;
using Melteria.Masterdata.ModalityPerformerSchedule;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace Melteria.Masterdata.Web.Pages.ModalitySchedule.PerformerModal;

public class IndexModel : MasterdataPageModel
{
    /// <summary>
    /// An empty Guid titles the modal Add; any other value titles it Edit.
    /// </summary>
    public Guid Id { get; set; }
    public Guid ModalityId { get; set; }
    public List<SelectListItem> PerformerSelectList { get; set; } = new();
    /// <summary>
    /// When null, the times render blank and the capacity renders as zero.
    /// </summary>
    public ModalityPerformerScheduleDto? Item { get; set; }
    public IndexModel()
    {
    }
}
