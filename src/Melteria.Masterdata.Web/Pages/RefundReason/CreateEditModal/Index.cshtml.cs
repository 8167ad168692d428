/*
 * Backs the refund reason create/edit modal: GET loads the record when an Id is given, and POST
 * sends the bound RefundReason to the app service as a create or an update. Id binds on both GET
 * and POST, so the same value picks the branch.
 */
using System;
using System.Threading.Tasks;
using Melteria.Masterdata.RefundReason;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Melteria.Masterdata.Web.Pages.RefundReason.CreateEditModal;

[Authorize("Masterdata.RefundReason")]
public class IndexModel : MasterdataPageModel
{
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }

    [BindProperty] 
    public RefundReasonDto RefundReason { get; set; }

    /// <summary>
    /// Resolved through the lazy service provider on each access rather than taken through the
    /// constructor.
    /// </summary>
    private IRefundReasonAppService _appService => LazyServiceProvider.LazyGetRequiredService<IRefundReasonAppService>();

    public async Task OnGetAsync()
    {
        // With no Id, RefundReason stays unset.
        if (Id != default)
        {
            RefundReason = await _appService.GetAsync(Id);
        }
    }

    public async Task<IActionResult> OnPostAsync()
    {
        // An empty Id creates a new record; any other updates it.
        if (Id == Guid.Empty)
        {
            await _appService.CreateAsync(RefundReason);
        }
        else
        {
            await _appService.UpdateAsync(Id, RefundReason);
        }
        // Returns 204 with no body, whichever branch ran.
        return NoContent();
    }
}
