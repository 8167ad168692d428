/*
 * Holds select-list options for the country, state, city and region pickers of an address view,
 * each initialized empty, plus two display flags.
 */
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Collections.Generic;
namespace Melteria.Masterdata.Web.Components.Address;

public class AddressViewComponentModel
{
    public List<SelectListItem> CountriesList { get; set; } = [];
    public List<SelectListItem> StatesList { get; set; } = [];
    public List<SelectListItem> CitiesList { get; set; } = [];
    public List<SelectListItem> RegionsList { get; set; } = [];
    public bool IsRequired { get; set; }
    public bool SelectFirstOption { get; set; }
}
