/*
 * Backs a create-or-edit modal for one service type with the same flow: GET loads a record when Id
 * is non-empty, and POST creates or updates from the bound form.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Melteria.Masterdata.ServiceType;

namespace Melteria.Masterdata.Web.Pages.ServiceType.CreateEditModal
{
    [Authorize("Masterdata.ServiceType")]
    public class IndexModel : MasterdataPageModel
    {
        private readonly IServiceTypeAppService AppService;

        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// Bound only on POST, so a GET with an empty Id leaves it null and the form starts blank.
        /// </summary>
        [BindProperty]
        public ServiceTypeDto ServiceType { get; set; }

        public IndexModel(IServiceTypeAppService appService)
        {
            AppService = appService;
        }

        public async Task OnGetAsync()
        {
            if (Id != Guid.Empty)
            {
                ServiceType = (await AppService.GetAsync(Id)).Value;
            }
        }

        public async Task<IActionResult> OnPostAsync()
        {
            // An empty Id creates a new record; any other updates it.
            if (Id == Guid.Empty)
            {
                await AppService.CreateAsync(ServiceType);
            }
            else
            {
                await AppService.UpdateAsync(Id, ServiceType);
            }
            // A 204 with no body is the only success reply.
            return NoContent();
        }
    }
}
