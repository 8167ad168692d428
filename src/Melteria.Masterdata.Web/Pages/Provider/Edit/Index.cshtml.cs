using System;
using System.Collections.Generic;
using Melteria.Masterdata.Provider;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Melteria.Masterdata.Web.Pages.Provider.Edit;

[Authorize("Masterdata.Provider")]
public class IndexModel : MasterdataPageModel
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
}

public class ProviderEditViewModel : ProviderDto
{
    public List<OptionViewModel> PaymentTypes { get; set; } = [];
    public List<ResponsibleSalesViewModel> ListOfResponsibleSales { get; set; } = [];
    public List<OptionViewModel> CitiesList { get; set; } = [];
    public List<OptionViewModel> DocumentTypes { get; set; } = [];
    public Dictionary<string, List<OptionViewModel>> DropDownDto { get; set; } = [];
}

public class OptionViewModel
{
    public string Id { get; set; }
    public string NameAr { get; set; }
}

public class ResponsibleSalesViewModel
{
    public string ResponsibleSales { get; set; }
    public string NameAr { get; set; }
}

/// <summary>An empty branch; the view serializes it as the shape of a new branch row.</summary>
public class Provider_BranchModel : ProviderBranchDto
{
}
