/*
 * Backs a form that creates or edits one discount reason. A GET with a non-empty Id loads that
 * record into the bound DTO. The POST then sends the posted DTO to the app service, and the same
 * Id decides whether it is a create or an update.
 */
using Melteria.Masterdata.DiscountReason;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;

namespace Melteria.Masterdata.Web.Pages.DiscountReason.CreateEditModal;

[Authorize(MasterdataPermissions.DiscountReason.Default)]
public class IndexModel : MasterdataPageModel
{
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }
    [BindProperty]
    public DiscountReasonDto DiscountReason { get; set; } = null!;
    
    /// <summary>
    /// The service is fetched through LazyServiceProvider at the point a handler uses it, rather
    /// than through a constructor.
    /// </summary>
    private IDiscountReasonAppService _appService => LazyServiceProvider.LazyGetRequiredService<IDiscountReasonAppService>();

    public async Task OnGetAsync()
    {
        // An empty Id leaves the DTO unloaded, which gives a blank form for a new record.
        if (Id != Guid.Empty)
        {
            DiscountReason = await _appService.GetAsync(Id);
        }
    }

    public async Task<IActionResult> OnPostAsync()
    {
        // An empty Id creates a new record; any other updates it.
        if (Id == Guid.Empty)
        {
            await _appService.CreateAsync(DiscountReason);
        }
        else
        {
            await _appService.UpdateAsync(Id, DiscountReason);
        }
        // Returns 204 with no body rather than rendering the page again.
        return NoContent();
    }
}
