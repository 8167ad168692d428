/*
 * OnGet copies its countryId and countryName parameters, bound from the same query names, into the
 * page's properties.
 */
using System;

namespace Melteria.Masterdata.Web.Pages.State
{
    public partial class IndexModel
    {
        public void OnGet(Guid countryId, string countryName)
        {
            CountryId = countryId;
            CountryName = countryName;
        }
    }
}
