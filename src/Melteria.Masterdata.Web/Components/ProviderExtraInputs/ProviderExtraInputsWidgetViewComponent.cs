/*
 * Renders a provider's extra input fields as a refreshable ABP widget. InvokeAsync fetches the
 * provider's extra inputs through the provider app service. It maps each input and its dropdown
 * options into plain view models and hands the model to a fixed Razor view. With a default
 * provider id or no inputs, the view receives a model whose input list is empty.
 */
using Melteria.Masterdata.Enums;
using Melteria.Masterdata.Provider;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.AspNetCore.Mvc.UI.Widgets;
namespace Melteria.Masterdata.Web.Components.ProviderExtraInputs;

/// <summary>
/// The widget attribute registers the client script and the URL the widget system calls to
/// re-render this component.
/// </summary>
[Widget(
    ScriptFiles = new[] { "/Components/ProviderExtraInputs/Index.js" },
    RefreshUrl = "Widgets/ProviderExtraInputs"
)]
public class ProviderExtraInputsWidgetViewComponent : AbpViewComponent
{
    private readonly IProviderAppService _providerAppService;
    public List<ProviderExtraInputDto> ProviderExtraInputs { get; set; }

    public ProviderExtraInputsViewComponentModel ViewComponentModel { get; set; } = new ProviderExtraInputsViewComponentModel();

    public ProviderExtraInputsWidgetViewComponent(IProviderAppService providerAppService)
    {
        _providerAppService = providerAppService;
    }

    public async Task<IViewComponentResult> InvokeAsync(System.Guid providerId)
    {
        // A default Guid means no provider is selected, so the service call is skipped.
        if(providerId!= default)
        {
            ProviderExtraInputs = (await _providerAppService.GetExtraInputsByProviderIdAsync(providerId)).Value;
            // Mapping runs only when inputs exist and otherwise leaves the initialized empty list
            // in place.
            if (ProviderExtraInputs.Any())
            {
                ViewComponentModel.ProviderExtraInputsModel = ProviderExtraInputs.Select(input => new ProviderExtraInputsViewModel()
                {
                    Id = input.Id,
                    ProviderId= input.ProviderId,
                    FieldName= input.FieldName,
                    FieldType= input.FieldType,
                    IsHidden= input.IsHidden,
                    DDLOptions = input.DDLOptions.Select(opt => new DDLOptionViewModel
                    {
                        Id = opt.Id,
                        IsHidden=opt.IsHidden,
                        OptionId= opt.OptionId,
                        OptionValue= opt.OptionValue
                    }).ToList()
                }).ToList();
            }
        }   
        // The absolute path makes the component always use Default.cshtml in its own folder,
        // whatever the view lookup conventions would pick.
        return View("~/Components/ProviderExtraInputs/Default.cshtml", ViewComponentModel);
    }

}

public class ProviderExtraInputsViewComponentModel
{
    public List<ProviderExtraInputsViewModel> ProviderExtraInputsModel { get; set; } = [];
}
public class ProviderExtraInputsViewModel
{
    public long? Id { get; set; }
    public System.Guid ProviderId { get; set; }
    public string FieldName { get; set; }
    public InputTypeEnum FieldType { get; set; }
    public List<DDLOptionViewModel> DDLOptions { get; set; }
    public bool IsHidden { get; set; }
}
public class DDLOptionViewModel
{
    public long? Id { get; set; }
    public int OptionId { get; set; }
    public string OptionValue { get; set; }
    public bool IsHidden { get; set; }
}
