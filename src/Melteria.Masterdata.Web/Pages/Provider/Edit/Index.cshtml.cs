/*
 * Loads one provider and its lookup lists for the edit form, and saves the provider from the JSON
 * fields and files the form posts. GET maps the provider into ProviderEditViewModel and builds
 * every option list from one lookup call. POST rebuilds a ProviderDto, uploads each posted file
 * through the same app service, makes one update call and redirects back to this page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melteria.Masterdata.Provider;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Volo.Abp.Content;

namespace Melteria.Masterdata.Web.Pages.Provider.Edit;

[Authorize("Masterdata.Provider")]
public class IndexModel(IProviderAppService providerAppService) : MasterdataPageModel
{
    /// <summary>The view binds its fields as asp-for="Model.model.X".</summary>
    public IndexModel Model => this;

    public ProviderEditViewModel model { get; set; } = new();

    /// <summary>The provider's fields and branches as JSON, filled by Index.js before submit.</summary>
    [BindProperty]
    public string updateDto { get; set; }

    /// <summary>The documents' mandatory flags as JSON, filled by Index.js before submit.</summary>
    [BindProperty]
    public string documents { get; set; }

    [BindProperty]
    public List<IFormFile> DocumentsFiles { get; set; }

    [BindProperty]
    public IFormFile File { get; set; }

    [BindProperty]
    public IFormFile deductionFile { get; set; }

    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }

    public async Task OnGetAsync()
    {
        // The view model derives from ProviderDto, so the mapping fills the provider's own fields
        // and the option lists are added afterwards.
        model = ObjectMapper.Map<ProviderDto, ProviderEditViewModel>(await providerAppService.GetAsync(Id));
        var lookups = await providerAppService.GetLookupsAsync();
        // Options keeps only the lookups of one kind, turning each into an option whose Id is the
        // lookup's Id as text.
        List<OptionViewModel> Options(string kind) =>
            lookups.Where(lookup => lookup.Kind == kind).Select(lookup => new OptionViewModel { Id = lookup.Id.ToString(), NameAr = lookup.Name }).ToList();
        model.PaymentTypes = Options("PaymentType");
        model.CitiesList = Options("City");
        model.DocumentTypes = Options("DocumentType");
        model.ListOfResponsibleSales = Options("ResponsibleSales")
            .Select(option => new ResponsibleSalesViewModel { ResponsibleSales = option.Id, NameAr = option.NameAr }).ToList();
        // GroupBy gives each kind a single key, so ToDictionary meets no duplicates; each kind
        // maps to the same options that Options returns for it.
        model.DropDownDto = lookups.GroupBy(lookup => lookup.Kind).ToDictionary(group => group.Key, group => Options(group.Key));
    }

    /// <summary>Saves the provider from updateDto and documents, with the files that were posted.</summary>
    public async Task<IActionResult> OnPostAsync()
    {
        var provider = JsonConvert.DeserializeObject<ProviderDto>(updateDto);
        // Documents is filled before the uploads below because this assignment replaces the list;
        // the uploaded files are then appended to it. A missing field becomes an empty list.
        provider.Documents = JsonConvert.DeserializeObject<List<ProviderDocumentDto>>(documents ?? "[]");
        // With no contract file posted, the name sent in the update is null.
        provider.ContractFileName = File == null ? null : await StoreFileAsync(provider.Id, File);
        provider.DeductionFileName = deductionFile == null ? null : await StoreFileAsync(provider.Id, deductionFile);
        foreach (var document in DocumentsFiles ?? [])
        {
            var fileName = await StoreFileAsync(provider.Id, document);
            // The stored name that the upload returns is used as both the document's Name and its
            // FileKey.
            provider.Documents.Add(new ProviderDocumentDto { Name = fileName, FileKey = fileName });
        }
        // The provider's Id comes from the posted JSON, not from the bound Id.
        await providerAppService.UpdateAsync(provider.Id, provider);
        return RedirectToPage(new { id = provider.Id });
    }

    public async Task<IActionResult> OnGetDownloadFileAsync(string fileName, Guid providerId) =>
        Download(await providerAppService.GetFileAsync(providerId, fileName));

    /// <summary>
    /// The file goes to the service as a stream with its own name and content type; the returned
    /// string is the name it is stored under.
    /// </summary>
    private Task<string> StoreFileAsync(Guid providerId, IFormFile file) =>
        providerAppService.UploadFileAsync(providerId, new RemoteStreamContent(file.OpenReadStream(), file.FileName, file.ContentType));
}

public class ProviderEditViewModel : ProviderDto
{
    public List<OptionViewModel> PaymentTypes { get; set; } = [];
    public List<ResponsibleSalesViewModel> ListOfResponsibleSales { get; set; } = [];
    public List<OptionViewModel> CitiesList { get; set; } = [];
    public List<OptionViewModel> DocumentTypes { get; set; } = [];
    /// <summary>
    /// Starts empty, so the view can read the lists even before they are filled.
    /// </summary>
    public Dictionary<string, List<OptionViewModel>> DropDownDto { get; set; } = [];
}

public class OptionViewModel
{
    public string Id { get; set; }
    public string NameAr { get; set; }
}

public class ResponsibleSalesViewModel
{
    /// <summary>
    /// Holds the Id of the ResponsibleSales option.
    /// </summary>
    public string ResponsibleSales { get; set; }
    public string NameAr { get; set; }
}

/// <summary>An empty branch; the view serializes it as the shape of a new branch row.</summary>
public class Provider_BranchModel : ProviderBranchDto
{
}
