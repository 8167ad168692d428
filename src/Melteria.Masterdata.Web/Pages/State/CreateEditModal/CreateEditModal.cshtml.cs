/*
 * Backs a create-or-edit modal for one state: GET loads the record when Id is non-empty, and POST
 * saves the bound form through the app service.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Melteria.Masterdata.State;

namespace Melteria.Masterdata.Web.Pages.State.CreateEditModal
{
    [Authorize("Masterdata.State")]
    public class IndexModel : MasterdataPageModel
    {
        private readonly IStateAppService AppService;

        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty]
        public StateDto State { get; set; }

        /// <summary>
        /// CountryId and CountryName bind on GET as well as POST, so both requests can carry them
        /// to the page.
        /// </summary>
        [BindProperty(SupportsGet = true)]
        public Guid CountryId { get; set; }

        [BindProperty(SupportsGet = true)]
        public string CountryName { get; set; }

        public IndexModel(IStateAppService appService)
        {
            AppService = appService;
        }

        public async Task OnGetAsync()
        {
            // Guid.Empty, the default when no Id is sent, leaves State null for a new record.
            if (Id != Guid.Empty)
            {
                State = (await AppService.GetAsync(Id)).Value;
            }
        }

        public async Task<IActionResult> OnPostAsync()
        {
            // An empty Id creates a new record; any other updates it.
            if (Id == Guid.Empty)
            {
                await AppService.CreateAsync(State);
            }
            else
            {
                await AppService.UpdateAsync(Id, State);
            }
            return NoContent();
        }
    }
}
