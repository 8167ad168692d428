/*
 * Services list page of one modality: ModalityId and ModalityName bind from the query on GET and
 * on posts, and OnGet only renders the page with them.
 */
using System;
using Melteria.Masterdata.ModalityService;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;

namespace Melteria.Masterdata.Web.Pages.ModalityService;

[Authorize("Masterdata.ModalityService")]
public class IndexModel : MasterdataPageModel
{
    [BindProperty(SupportsGet = true)]
    public Guid ModalityId { get; set; }
    [BindProperty(SupportsGet = true)]
    public string ModalityName { get; set; }

    public void OnGet()
    {

    }
}
