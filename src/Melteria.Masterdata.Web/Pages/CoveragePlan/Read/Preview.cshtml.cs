/*
 * Razor page model that loads one coverage plan by Id. It fills the page's sections from the plan
 * service, the eligibility rule service and the rank service.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AbpExt.FileManagement.Documents;
using Melteria.Masterdata.Concessions.Dto;
using Melteria.Masterdata.CoveragePlan;
using Melteria.Masterdata.CoveragePlan.Dto;
using Melteria.Masterdata.CoveragePlans.Dto;
using Melteria.Masterdata.HealthUpRanks;
using Melteria.Masterdata.HealthUpRanks.Dto;
using Microsoft.AspNetCore.Mvc;

namespace Melteria.Masterdata.Web.Pages.CoveragePlan.Read;

/// <summary>Shows a stored coverage plan.</summary>
public class PreviewModel(ICoveragePlanAppService coveragePlanAppService, IEligibilityRuleAppService eligibilityRuleAppService,
    IHealthUpRankAppService healthUpRankAppService) : MasterdataPageModel
{
    /// <summary>
    /// SupportsGet lets Id bind from the route or query string on GET requests.
    /// </summary>
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }

    public CoveragePlanDto Plan { get; set; }
    public ContactInformation Contact { get; set; }
    public ConcessionPageFormData Concessions { get; set; }
    public EligibilityRulesDto EligibilityRules { get; set; }
    public List<DocumentDto> Documents { get; set; }
    public List<HealthUpRankDto> Ranks { get; set; }

    public async Task OnGetAsync()
    {
        Plan = await coveragePlanAppService.GetCoveragePlanById(Id);
        // Contact is built from the plan's own fields, so it must come after Plan is loaded.
        Contact = new ContactInformation { Name = Plan.ContactName, JobTitle = Plan.ContactJobTitle, Email = Plan.ContactEmail, Phone = Plan.ContactPhone };
        Concessions = await coveragePlanAppService.GetConcessionPageInitials(Id);
        // Only the first item of the returned tuple is kept.
        EligibilityRules = (await eligibilityRuleAppService.GetEligibilityRules(Id)).Item1;
        Documents = await coveragePlanAppService.GetDocileFiles(Id);
        Ranks = await healthUpRankAppService.GetHealthUpRanksByCoveragePlanId(Id);
    }
}
