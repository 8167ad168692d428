/*
 * Create-or-edit modal for a cancel reason that binds the service's CancelReasonDto directly as
 * the form model. GET fills it from the stored record when Id is non-empty. POST sends it back,
 * creating the record for Guid.Empty and updating it otherwise.
 */
namespace Melteria.Masterdata.Web.Pages.CancelReason.CreateEditModal;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Melteria.Masterdata.CancelReason;
using System;
using System.Threading.Tasks;

[Authorize("Masterdata.CancelReason")]
public class IndexModel : MasterdataPageModel
{
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }

    [BindProperty]
    public CancelReasonDto? CancelReason { get; set; }
    /// <summary>
    /// Resolved through LazyServiceProvider each time it is accessed, not injected through the
    /// constructor.
    /// </summary>
    private ICancelReasonAppService _appService => LazyServiceProvider.LazyGetRequiredService<ICancelReasonAppService>();

    public async Task OnGetAsync()
    {
        if (Id != Guid.Empty)
        {
            CancelReason = await _appService.GetAsync(Id);
        }
    }

    public async Task<IActionResult> OnPostAsync()
    {
        // An empty Id creates a new record; any other updates it.
        if (Id == Guid.Empty)
        {
            await _appService.CreateAsync(CancelReason);
        }
        else
        {
            await _appService.UpdateAsync(Id, CancelReason);
        }
        return NoContent();
    }
}
