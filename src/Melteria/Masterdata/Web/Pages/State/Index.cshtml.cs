using System;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Modal;

namespace Melteria.Masterdata.Web.Pages.State
{
    public class IndexModel : PageModel
    {
        public Guid CountryId { get; set; }

        public string CountryName { get; set; }

        /// <summary>
        /// Both values come from the request and are echoed into hidden inputs and the breadcrumb.
        /// </summary>
        public void OnGet(Guid countryId, string countryName)
        {
            CountryId = countryId;
            CountryName = countryName;
        }
    }
}
