/*
 * Create-or-edit modal for a call subtype under a parent call type. On GET, an existing Id loads
 * the record and its parent's text. With no Id, a CallTypeId from the request pre-selects the
 * parent and fetches its text for display. POST creates the record for Guid.Empty and updates it
 * otherwise.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Melteria.Masterdata.CallCenter;

namespace Melteria.Masterdata.Web.Pages.CallCenter.CallSubTypes.CreateEditModal;

[Authorize("Masterdata.CallSubType")]
public class IndexModel : MasterdataPageModel
{
    private readonly ICallSubTypeAppService _appService;
    private readonly ICallTypeAppService _callTypeAppService;

    [BindProperty]
    public CreateUpdateCallSubTypeDto CallSubType { get; set; } = new();

    public IndexModel(ICallSubTypeAppService appService, ICallTypeAppService callTypeAppService)
    {
        _appService = appService;
        _callTypeAppService = callTypeAppService;
    }

    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }
    
    [BindProperty(SupportsGet = true)]
    public Guid? CallTypeId { get; set; }
    
    /// <summary>
    /// True when Id is set, meaning the modal edits rather than creates.
    /// </summary>
    public bool IsEdit => Id != Guid.Empty;
    /// <summary>
    /// Not bound, so only OnGetAsync fills it; it stays null on POST or when no parent is known.
    /// </summary>
    public string ParentCallTypeDisplay { get; set; }

    public async Task OnGetAsync()
    {
        if (Id != Guid.Empty)
        {
            // In edit mode the parent comes from the stored record, so any CallTypeId in the query
            // is ignored.
            var dto = await _appService.GetAsync(Id);
            CallSubType = new CreateUpdateCallSubTypeDto
            {
                CallTypeId = dto.CallTypeId,
                Text = dto.Text,
                Comment = dto.Comment
            };
            
            ParentCallTypeDisplay = dto.CallTypeText;
        }
        else if (CallTypeId.HasValue && CallTypeId.Value != Guid.Empty)
        {
            // New subtype with pre-populated call type
            CallSubType.CallTypeId = CallTypeId.Value;
            // Fetched only for its display text, since the id was already copied into the form
            // model.
            var callType = await _callTypeAppService.GetAsync(CallTypeId.Value);
            ParentCallTypeDisplay = callType.Text;
        }
    }

    public async Task<IActionResult> OnPostAsync()
    {
        if (Id == Guid.Empty)
        {
            await _appService.CreateAsync(CallSubType);
        }
        else
        {
            await _appService.UpdateAsync(Id, CallSubType);
        }
        return NoContent();
    }
}
