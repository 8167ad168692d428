/*
 * On GET it copies the chosen region's city and name into the form's DTO. On POST it sets the
 * region's city from the bound CityId, then creates or updates the region and answers with an
 * empty 204 response.
 */
using System;
using System.Threading.Tasks;
using Melteria.Masterdata.Region;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Melteria.Masterdata.Web.Pages.Region.CreateEditModal;

/// <summary>
/// Create and edit share this dialog; Guid.Empty in Id means create. The city, state and country
/// come from the query so the dialog keeps its place in the region list.
/// </summary>
[Authorize("Masterdata.Region")]
public class IndexModel : MasterdataPageModel
{
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }

    [BindProperty(SupportsGet = true)]
    public Guid CityId { get; set; }

    [BindProperty(SupportsGet = true)]
    public string CityName { get; set; }

    [BindProperty(SupportsGet = true)]
    public Guid StateId { get; set; }

    [BindProperty(SupportsGet = true)]
    public string StateName { get; set; }

    [BindProperty(SupportsGet = true)]
    public Guid CountryId { get; set; }

    [BindProperty(SupportsGet = true)]
    public string CountryName { get; set; }

    /// <summary>
    /// Starts as a new DTO, so the create dialog has an object to bind to.
    /// </summary>
    [BindProperty]
    public CreateUpdateRegionDto Region { get; set; } = new();

    /// <summary>
    /// The service is resolved only when a handler uses it.
    /// </summary>
    private IRegionAppService AppService => LazyServiceProvider.LazyGetRequiredService<IRegionAppService>();

    public async Task OnGetAsync()
    {
        if (Id != Guid.Empty)
        {
            var region = await AppService.GetAsync(Id);
            // Only CityId and RegionName are copied, because those are the fields the form edits.
            Region = new CreateUpdateRegionDto { CityId = region.CityId, RegionName = region.RegionName };
        }
    }

    public async Task<IActionResult> OnPostAsync()
    {
        // Any CityId posted inside Region is replaced by the bound CityId; if none was sent, it is
        // Guid.Empty.
        Region.CityId = CityId;
        if (Id == Guid.Empty)
        {
            await AppService.CreateAsync(Region);
        }
        else
        {
            await AppService.UpdateAsync(Id, Region);
        }
        return NoContent();
    }
}
