using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melteria.Masterdata.CoveragePlans.Dto;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Melteria.Masterdata.Web.Pages.CoveragePlan.Edit;

/// <summary>
/// Shows the form kept by the edit page's Preview handler, and posts it whole to its Accept handler.
/// </summary>
public class PreviewModel : MasterdataPageModel
{
    [BindProperty(SupportsGet = true, Name = "id")]
    public string CoveragePlanId { get; set; }

    public CoveragePlansFormData Form { get; set; }

    public IActionResult OnGet()
    {
        if (TempData["form"] is not string form)
        {
            return RedirectToPage("Index", new { id = CoveragePlanId });
        }
        Form = JsonConvert.DeserializeObject<CoveragePlansFormData>(form);
        return Page();
    }

    /// <summary>The kept form as the posted fields that bind it again, named like teState.ContactInfo.Name.</summary>
    public IEnumerable<(string Name, string Value)> FormFields() =>
        JObject.FromObject(Form).Descendants().OfType<JValue>()
            .Where(value => value.Value is not null)
            .Select(value => ("teState." + value.Path, value.Value is DateTime date
                ? date.ToString("o")
                : Convert.ToString(value.Value, CultureInfo.InvariantCulture)));
}
