/*
 * Create and edit modal for a title. GET loads the title when Id is non-empty and leaves Title
 * null for a new one. POST saves the posted Title and answers 204 No Content, so the page itself
 * is not rendered after saving.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Melteria.Masterdata.Title;

namespace Melteria.Masterdata.Web.Pages.Title.CreateEditModal;

[Authorize("Masterdata.Title")]
public class IndexModel : MasterdataPageModel
{
    /// <summary>
    /// Id also binds on posts, so an edit must post its id back; otherwise the save creates a new
    /// title instead.
    /// </summary>
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }

    [BindProperty]
    public TitleDto Title { get; set; }
    
    private readonly ITitleAppService AppService;
    
    public IndexModel(ITitleAppService appService)
    {
        AppService = appService;
    }

    public async Task OnGetAsync()
    {
        if (Id != Guid.Empty)
        {
            var dto = await AppService.GetAsync(Id);
            this.Title = dto.Value;
        }
    }

    public async Task<IActionResult> OnPostAsync()
    {
        // An empty Id creates a new record; any other updates it.
        if (Id == Guid.Empty)
        {
            await AppService.CreateAsync(Title);
        }
        else
        {
            await AppService.UpdateAsync(Id, Title);
        }
        return NoContent();
    }
}
