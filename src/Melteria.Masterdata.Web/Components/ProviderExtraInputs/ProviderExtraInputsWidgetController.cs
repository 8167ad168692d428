using System;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Melteria.Masterdata.Web.Components.ProviderExtraInputs;

/// <summary>The widget's refresh route: renders the provider's extra inputs again.</summary>
[Authorize("Masterdata.Provider")]
[Route("Widgets/ProviderExtraInputs")]
public class ProviderExtraInputsWidgetController : Controller
{
    [HttpGet]
    public IActionResult Index(Guid providerId) =>
        ViewComponent(typeof(ProviderExtraInputsWidgetViewComponent), new { providerId });
}
