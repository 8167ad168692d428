/*
 * Create-or-edit modal for a call type. A GET with a non-empty Id copies the stored Text and
 * Comment into the bound CallType form model. A POST sends that model back, creating the record
 * when Id is Guid.Empty and updating it otherwise.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Melteria.Masterdata.CallCenter;

namespace Melteria.Masterdata.Web.Pages.CallCenter.CallTypes.CreateEditModal;

[Authorize("Masterdata.CallType")]
public class IndexModel : MasterdataPageModel
{
    private readonly ICallTypeAppService _appService;

    [BindProperty]
    public CreateUpdateCallTypeDto CallType { get; set; } = new();

    public IndexModel(ICallTypeAppService appService)
    {
        _appService = appService;
    }

    /// <summary>
    /// Bound on both GET and POST, so one Id value drives both handlers.
    /// </summary>
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }
    
    public async Task OnGetAsync()
    {
        if (Id != Guid.Empty)
        {
            var dto = await _appService.GetAsync(Id);
            CallType = new CreateUpdateCallTypeDto
            {
                Text = dto.Text,
                Comment = dto.Comment
            };
        }
    }

    public async Task<IActionResult> OnPostAsync()
    {
        if (Id == Guid.Empty)
        {
            await _appService.CreateAsync(CallType);
        }
        else
        {
            await _appService.UpdateAsync(Id, CallType);
        }
        return NoContent();
    }
}
