using Melteria.Masterdata.Concessions.Dto;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp.AspNetCore.Mvc;

namespace Melteria.Masterdata.Web.Components.ConcessionPage;

/// <summary>The coverage plan's concessions; its fields post back as the form's ConcessionPage.</summary>
public class ConcessionPageViewComponent : AbpViewComponent
{
    public IViewComponentResult Invoke(ConcessionPageVM concessionPage, ConcessionPageConfig concessionPageConfig) =>
        View("~/Components/ConcessionPage/Default.cshtml", (concessionPage, concessionPageConfig));
}
