/*
 * Create-or-edit modal for a call subreason under a parent call reason. On GET, an existing Id
 * loads the record and its parent's text. With no Id, a CallReasonId from the request pre-selects
 * the parent and fetches its text for display. POST creates the record for Guid.Empty and updates
 * it otherwise.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Melteria.Masterdata.CallCenter;

namespace Melteria.Masterdata.Web.Pages.CallCenter.CallSubReasons.CreateEditModal;

[Authorize("Masterdata.CallSubReason")]
public class IndexModel : MasterdataPageModel
{
    private readonly ICallSubReasonAppService _appService;
    private readonly ICallReasonAppService _callReasonAppService;

    [BindProperty]
    public CreateUpdateCallSubReasonDto CallSubReason { get; set; } = new();

    public IndexModel(ICallSubReasonAppService appService, ICallReasonAppService callReasonAppService)
    {
        _appService = appService;
        _callReasonAppService = callReasonAppService;
    }

    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }
    
    [BindProperty(SupportsGet = true)]
    public Guid? CallReasonId { get; set; }
    
    /// <summary>
    /// True when Id is set, meaning the modal edits rather than creates.
    /// </summary>
    public bool IsEdit => Id != Guid.Empty;
    /// <summary>
    /// Not bound, so only OnGetAsync fills it; it stays null on POST or when no parent is known.
    /// </summary>
    public string ParentCallReasonDisplay { get; set; }

    public async Task OnGetAsync()
    {
        if (Id != Guid.Empty)
        {
            // In edit mode the parent comes from the stored record, so any CallReasonId in the
            // query is ignored.
            var dto = await _appService.GetAsync(Id);
            CallSubReason = new CreateUpdateCallSubReasonDto
            {
                CallReasonId = dto.CallReasonId,
                Text = dto.Text,
                Comment = dto.Comment
            };
            
            ParentCallReasonDisplay = dto.CallReasonText;
        }
        else if (CallReasonId.HasValue && CallReasonId.Value != Guid.Empty)
        {
            // New subreason with pre-populated call reason
            CallSubReason.CallReasonId = CallReasonId.Value;
            // Fetched only for its display text, since the id was already copied into the form
            // model.
            var callReason = await _callReasonAppService.GetAsync(CallReasonId.Value);
            ParentCallReasonDisplay = callReason.Text;
        }
    }

    public async Task<IActionResult> OnPostAsync()
    {
        if (Id == Guid.Empty)
        {
            await _appService.CreateAsync((CallSubReason));
        }
        else
        {
            await _appService.UpdateAsync(Id, CallSubReason);
        }
        return NoContent();
    }
}
