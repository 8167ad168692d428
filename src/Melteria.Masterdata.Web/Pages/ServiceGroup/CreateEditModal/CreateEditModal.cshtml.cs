/*
 * Backs a create-or-edit modal for one service group: the GET loads an existing record into the
 * form, and the POST saves the posted form through the app service.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Melteria.Masterdata.ServiceGroup;

namespace Melteria.Masterdata.Web.Pages.ServiceGroup.CreateEditModal
{
    [Authorize("Masterdata.ServiceGroup")]
    public class IndexModel : MasterdataPageModel
    {
        private readonly IServiceGroupAppService AppService;

        /// <summary>
        /// SupportsGet binds Id on GET too; when none is supplied it keeps Guid.Empty, meaning a
        /// new record.
        /// </summary>
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty]
        public ServiceGroupDto ServiceGroup { get; set; }

        public IndexModel(IServiceGroupAppService appService)
        {
            AppService = appService;
        }

        public async Task OnGetAsync()
        {
            if (Id != Guid.Empty)
            {
                ServiceGroup = (await AppService.GetAsync(Id)).Value;
            }
        }

        public async Task<IActionResult> OnPostAsync()
        {
            // An empty Id creates a new record; any other updates it.
            if (Id == Guid.Empty)
            {
                await AppService.CreateAsync(ServiceGroup);
            }
            else
            {
                await AppService.UpdateAsync(Id, ServiceGroup);
            }
            // Returns 204 with no body on success, whether a record was created or updated.
            return NoContent();
        }
    }
}
