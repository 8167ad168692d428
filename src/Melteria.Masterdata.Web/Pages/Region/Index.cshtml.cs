using System;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Melteria.Masterdata.Web.Pages.Region
{
    /// <summary>
    /// Every page handler here requires the "Masterdata.Region" permission policy.
    /// </summary>
    [Authorize("Masterdata.Region")]
    public class IndexModel : MasterdataPageModel
    {
        /// <summary>
        /// Id of the selected city.
        /// This supports deep linking and allows you to share links to the pages with 
        /// altered state.
        /// </summary>
        [BindProperty(SupportsGet = true)]
        public Guid CityId { get; set; }

        /// <summary>
        /// The name of the currently selected City.  Used primarily to 
        /// propagate the selected city name to the page in order to provide shareable links 
        /// that reference the selected city.
        /// </summary>
        [BindProperty(SupportsGet = true)]
        public string CityName { get; set; }
        
        /// <summary>
        /// Id of the selected country.
        /// This supports deep linking and allows you to share links to the pages with 
        /// altered state.
        /// </summary>
        [BindProperty(SupportsGet = true)]
        public Guid CountryId { get; set; }

        /// <summary>
        /// The name of the currently selected country.  Used primarily to 
        /// propagate the selected country name to the page in order to provide shareable links 
        /// that reference the selected country.
        /// </summary>
        [BindProperty(SupportsGet = true)]
        public string CountryName { get; set; }
        
        /// <summary>
        /// Id of the selected state.
        /// This supports deep linking and allows you to share links to the pages with 
        /// altered state.
        /// </summary>
        [BindProperty(SupportsGet = true)]
        public Guid StateId { get; set; }

        /// <summary>
        /// The name of the currently selected state.  Used primarily to 
        /// propagate the selected state name to the page in order to provide shareable links 
        /// that reference the selected state.
        /// </summary>
        [BindProperty(SupportsGet = true)]
        public string StateName { get; set; }
        
        /// <summary>
        /// Before this runs, the selected ids and names are bound from the query string. A missing
        /// or unparsable id stays Guid.Empty and a missing name stays null, so the page must handle
        /// "nothing selected".
        /// </summary>
        public void OnGet()
        {

        }
    }
}
