/*
 * Create-or-edit modal for a call reason. A GET with a non-empty Id loads the stored record into
 * the bound CallReason form model. A POST sends that model to the app service: it creates the
 * record when Id is Guid.Empty and updates it otherwise.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Melteria.Masterdata.CallCenter;

namespace Melteria.Masterdata.Web.Pages.CallCenter.CallReasons.CreateEditModal;

[Authorize("Masterdata.CallReason")]
public class IndexModel : MasterdataPageModel
{
    private readonly ICallReasonAppService _appService;

    [BindProperty]
    public CreateUpdateCallReasonDto CallReason { get; set; } = new();

    public IndexModel(ICallReasonAppService appService)
    {
        _appService = appService;
    }

    /// <summary>
    /// Bound on both GET and POST, so the same Id chooses edit or create in both handlers; a
    /// missing Id stays Guid.Empty.
    /// </summary>
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }
    
    public async Task OnGetAsync()
    {
        if (Id != Guid.Empty)
        {
            var dto = await _appService.GetAsync(Id);
            CallReason = new CreateUpdateCallReasonDto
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
            await _appService.CreateAsync(CallReason);
        }
        else
        {
            await _appService.UpdateAsync(Id, CallReason);
        }
        return NoContent();
    }
}
