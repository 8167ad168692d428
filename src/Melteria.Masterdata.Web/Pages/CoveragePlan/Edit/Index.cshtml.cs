/*
 * Edits a coverage plan in three steps. OnGetAsync loads the plan, its documents, health-up ranks,
 * eligibility rules and concessions into teState. OnPostPreview stores the posted form in TempData
 * and sends it to the Preview page. Preview posts the same form back to OnPostAccept, and
 * AcceptFormData then saves it through several services. The page keeps no state between requests
 * apart from the bound query values and TempData, so every handler reads the plan id again from
 * CoveragePlanId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Melteria.Masterdata.HealthUpRanks;
using Melteria.Masterdata.CoveragePlans;
using Melteria.Masterdata.CoveragePlans.Dto;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using Melteria.Masterdata.Benefits.Dto;
using Melteria.Masterdata.Concessions.Dto;
using Melteria.Masterdata.HealthUpRanks.Dto;
using Melteria.Masterdata.CoveragePlan;
using Melteria.Masterdata.CoveragePlan.Dto;
using Melteria.Shared;
using Melteria.Shared.Dto;
using Melteria.Shared.Constants;
using Melteria.Shared.DocumentTypes;
using static Melteria.Shared.Constants.MelteriaConstants;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Rendering;
using Melteria.Masterdata.Providers;
using Melteria.Masterdata.ExclusionMasters.Dto;
using Volo.Abp.Content;
namespace Melteria.Masterdata.Web.Pages.CoveragePlan.Edit
{
    /// <summary>
    /// One page model serves the GET and both POST handlers; only teState and the hidden query
    /// values travel between them.
    /// </summary>
    public class IndexModel : MasterdataPageModel
    {
        /// <summary>The view names the health-up ranks as hp-obj="Model.teState.CompanyHealthUpRules".</summary>
        public IndexModel Model => this;
        /// <summary>
        /// Bound from "id" on GET and POST; each handler passes it to Guid.Parse, which throws if
        /// it is missing or not a GUID.
        /// </summary>
        [HiddenInput]
        [BindProperty(SupportsGet = true, Name = "id")]
        public string CoveragePlanId { get; set; }
        [HiddenInput]
        [BindProperty(SupportsGet = true, Name = "productId")]
        public string? ProductId { get; set; }
        [HiddenInput]
        [BindProperty(SupportsGet = true, Name = "returnUrl")]
        public string? ReturnUrl { get; set; }
        [HiddenInput]
        [BindProperty(SupportsGet = true, Name = "returnUrlHash")]
        public string? ReturnUrlHash { get; set; }
        /// <summary>
        /// When present on GET, this value must be an absolute URI or the Uri constructor at the
        /// Status check throws.
        /// </summary>
        [BindProperty(SupportsGet = true, Name = "status")]
        public string Status { get; set; }
        /// <summary>
        /// Set only in OnGetAsync; on POST it starts null, and AcceptFormData loads it again.
        /// </summary>
        public CoveragePlanDto CoveragePlanDetails { get; set; }
        public List<AbpExt.FileManagement.Documents.DocumentDto>? CoveragePlanDocuments { get; set; }
        public FormDocumentDTO ProviderDocuments { get; set; }
        private readonly ICoveragePlansAppService _coveragePlansAppService;
        private readonly IHealthUpRankAppService _healthUpRankAppService;
        private readonly ICoveragePlanAppService _coveragePlanAppService;
        private readonly IEligibilityRuleAppService _eligibilityRuleAppService;
        /// <summary>
        /// Bound on POST under the "teState" prefix, the same prefix that PreviewModel.FormFields
        /// puts on every field name.
        /// </summary>
        [BindProperty]
        public CoveragePlansFormData teState { get; set; }
        public IndexModel(IHealthUpRankAppService healthUpRankAppService,
            ICoveragePlanAppService coveragePlanAppService,
            ICoveragePlansAppService coveragePlansAppService, 
            IEligibilityRuleAppService eligibilityRuleAppService)
        {
            _healthUpRankAppService = healthUpRankAppService;
            _coveragePlanAppService = coveragePlanAppService;
            _coveragePlansAppService = coveragePlansAppService;

            _eligibilityRuleAppService = eligibilityRuleAppService;
        }


        /// <summary>
        /// Builds teState entirely from stored data, so anything entered in an earlier edit that
        /// was not accepted is not shown.
        /// </summary>
        public async Task OnGetAsync()
        {

            var coveragePlanId = Guid.Parse(CoveragePlanId);
            CoveragePlanDetails = await _coveragePlanAppService.GetCoveragePlanById(coveragePlanId);

            if (Status is not null)
            {
                // The status value is read as a file location and registered against this plan.
                Uri Files = new Uri(Status);
                _coveragePlanAppService.SetApproverDocileFiles(Files, CoveragePlanId);
            }
            CoveragePlanDocuments = await _coveragePlanAppService.GetDocileFiles(coveragePlanId);
            // The overload without a plan id returns the provider-level documents rather than this
            // plan's documents.
            ProviderDocuments = await _coveragePlanAppService.GetDocileFiles();
            var HealthUpRankDtos = await _healthUpRankAppService.GetHealthUpRanksByCoveragePlanId(Guid.Parse(CoveragePlanId));
            // Reshapes the stored ranks into the rule shape the form edits and posts back.
            var companyHealthUpRules = CompanyHealthUpRulesDto.Convert(HealthUpRankDtos);

            // Returns a pair: Item1 holds the rules and Item2 holds the EligibilityRulesDluc
            // value, which AcceptFormData later compares with DateTime.MinValue.
            var eligibilityRules = await _eligibilityRuleAppService.GetEligibilityRules(Guid.Parse(CoveragePlanId));

            // Context carries productId, returnUrl and returnUrlHash inside the form, so they
            // survive the round trip through Preview.
            teState = new CoveragePlansFormData()
            {
                Context = new ContextFormData() { ProductId = ProductId, ReturnUrl = ReturnUrl, ReturnUrlHash = ReturnUrlHash },
                ProviderId = CoveragePlanDetails.ProvType.Id,
                ContactInfo = new ContactInformation()
                {
                    Name = CoveragePlanDetails.ContactName,
                    JobTitle = CoveragePlanDetails.ContactJobTitle,
                    Email = CoveragePlanDetails.ContactEmail,
                    Phone = CoveragePlanDetails.ContactPhone
                },
                BenefitsDluc = CoveragePlanDetails.BenefitsUploadDate,
                Benefits = CoveragePlanDetails.CoveragePlans,
                CompanyHealthUpRules = companyHealthUpRules,
                ConcessionPage = await _coveragePlanAppService.GetConcessionPageInitials(coveragePlanId),
                EligibilityRules = eligibilityRules.Item1,
                EligibilityRulesDluc = eligibilityRules.Item2
            };
        }
        /// <summary>
        /// Saves nothing; the whole posted form goes to Preview through TempData.
        /// </summary>
        public async Task<IActionResult> OnPostPreview([Bind(Prefix = "teState")] CoveragePlansFormData formModel)
        {
            // Serialised with Newtonsoft because PreviewModel.OnGet reads the TempData "form"
            // entry back with JsonConvert; if the entry is missing, Preview redirects to this
            // page.
            TempData["form"] = Newtonsoft.Json.JsonConvert.SerializeObject(formModel);
            // The query values are passed on so that Preview and any later redirect keep the same
            // plan and return links.
            return RedirectToPage("Preview", new
            {
                status = MelteriaConstants.CoveragePlan.GoPreview,
                id = CoveragePlanId,
                productId = ProductId,
                returnUrl = ReturnUrl,
                returnUrlHash = ReturnUrlHash
            });
        }
        /// <summary>
        /// Receives the teState.* fields that the Preview page posts, binds them to formModel,
        /// saves them, and then shows the read-only preview of the plan.
        /// </summary>
        public async Task<IActionResult> OnPostAccept([Bind(Prefix = "teState")] CoveragePlansFormData formModel)
        {

            await AcceptFormData(formModel);
            return RedirectToPage("../Read/Preview", new { id = CoveragePlanId });
        }
        /// <summary>
        /// Takes the data got from the Preview Page and stores them in the database.
        ///  Needs to call multiple services to fulfill this need.
        /// </summary>
        /// <param name="form"></param>
        async Task AcceptFormData(CoveragePlansFormData form)
        {
            // Needed because the Name strings below use the product name, product year and
            // provider type name; on POST the property is still null from construction.
            CoveragePlanDetails ??= await _coveragePlanAppService.GetCoveragePlanById(Guid.Parse(CoveragePlanId));

            // saving basic information
            if (TimeZoneInfo.TryFindSystemTimeZoneById(MelteriaConstants.Time.Zone, out var timeZoneInfo))
            {
                // Converts the form's dates using the configured time zone; if that zone id is not
                // found on the host, the primary information is skipped and the remaining saves
                // still run.
                var basicInfoDto = form.ConvertToDto(timeZoneInfo);
                await _coveragePlansAppService.SaveCoveragesPrimaryInformation(basicInfoDto);
            }

            // saving benefits.
            var benefitsDto = FormModel.ConvertToDto(form);
            // The name joins four parts with " | ": product name, product year, provider type name
            // and the section constant. The concessions and eligibility DTOs below repeat this
            // pattern with their own constants.
            benefitsDto.Name = $"{CoveragePlanDetails.ProductName} | {CoveragePlanDetails.ProdYear} | {CoveragePlanDetails.ProvType.Name} | {MelteriaConstants.CoveragePlan.Benefits}";


            // concessions 
            var selectedconcessions = new List<SelectedProvider4ConcessionsDto>();
            // form.ConcessionPage and its SelectedProviders must be bound, because a null here
            // throws before any later save runs.
            foreach (var provider in form.ConcessionPage.SelectedProviders)
            {
                // The provider's Model maps to Level and its Category maps to ProviderCategory.
                var selectedprovider = new SelectedProvider4ConcessionsDto()
                {
                    Id = provider.Id,
                    Code = provider.Code,
                    Name = provider.Name,
                    Level = provider.Model,
                    ProviderCategory = provider.Category
                };

                selectedconcessions.Add(selectedprovider);
            }
            // This DTO is built here but saved only after the document saves have finished.
            var concessionPagedto = new ConcessionPageDto()
            {
                HowFurtherCountToward = form.ConcessionPage.HowFurtherCountToward,
                CoveragePlanId = CoveragePlanId,
                When = form.ConcessionPage.When,
                WhenOther = form.ConcessionPage.WhenOther,
                IconInfoText = form.ConcessionPage.IconInfoText,
                SelectedProviders = selectedconcessions,
                IncludeOrExclude = (Int32)form.ConcessionPage.IncludeOrExclude,
                OtherBasedOnDeductible = form.ConcessionPage.OtherBasedOnDeductible,
                DoesNetwork = form.ConcessionPage.DoesNetwork,
                OtherDeductibleText = form.ConcessionPage.OtherDeductibleText,
                ContextPage = MelteriaConstants.CoveragePlan.Concessions,
                TimeStamp = (Time.StartTimeUtc, form.ConcessionPage.TimeStamp.stopTime, form.ConcessionPage.TimeStamp.timeSpent),
                Name = $"{CoveragePlanDetails.ProductName} | {CoveragePlanDetails.ProdYear} | {CoveragePlanDetails.ProvType.Name} | {MelteriaConstants.CoveragePlan.Concessions}"
            };



            // saving eligibility rules
            if (form.EligibilityRules is not null && form.EligibilityRulesDluc != DateTime.MinValue)
            {
                // Saved only when rules were posted and EligibilityRulesDluc holds a value other
                // than DateTime.MinValue; that value is passed on as DocileFileId.
                var eligibilityRulesDto = new SaveEligibilityRules()
                {
                    CoveragePlanId = Guid.Parse(CoveragePlanId),
                    DocileFileId = form.EligibilityRulesDluc,
                    EligibilityRules = form.EligibilityRules,
                    Name = $"{CoveragePlanDetails.ProductName} | {CoveragePlanDetails.ProdYear} | {CoveragePlanDetails.ProvType.Name} | {MelteriaConstants.CoveragePlan.EligibilityRules}"
                };
                await _coveragePlansAppService.SaveEligibilityRules(eligibilityRulesDto);
            }


            // saving provider documents.
            var providerDocuments = new FormDocumentDTO()
            {
                CommonFiles = new List<AbpExt.FileManagement.Documents.DocumentDto>(),
                CardFeatures = new List<CardFeatureDTO>()
            };
            // A null list is replaced with an empty one so that AddRange does not throw.
            if (form.ProviderDocuments.Documents is null)
            {
                form.ProviderDocuments.Documents = new List<AbpExt.FileManagement.Documents.DocumentDto>();
            }
            providerDocuments.CommonFiles.AddRange(form.ProviderDocuments.Documents);
           
            providerDocuments.FileTypes = CoveragePlanDocumentType.CommonFiles;

            providerDocuments.FileType = CoveragePlanDocumentType.CommonFiles;

            // No plan id is given, so these documents are saved at provider level, and the call is
            // made even when the list is empty.
            await _coveragePlanAppService.SetProviderDocileFiles(providerDocuments);


            // saving document fields (file management)
            var documents = new FormDocumentDTO();
            documents.CommonFiles = new List<AbpExt.FileManagement.Documents.DocumentDto>();

            // A null list of plan documents is treated as empty.
            if (form.CoveragePlanDocuments is null)
            {
                form.CoveragePlanDocuments = new List<AbpExt.FileManagement.Documents.DocumentDto>();
            }

            if (form.CoveragePlanDocuments is not null)
            {
                documents.CommonFiles.AddRange(form.CoveragePlanDocuments);
            }
            // FileTypes and FileType both carry BenefitsFiles, just as the provider documents
            // above both carry CommonFiles.
            documents.FileTypes = CoveragePlanDocumentType.BenefitsFiles;

            documents.FileType = CoveragePlanDocumentType.BenefitsFiles;

            // Unlike the provider documents, plan documents are only sent when there is at least
            // one.
            if (documents.CommonFiles.Any())
            {
                await _coveragePlanAppService.SetProviderDocileFiles(documents, Guid.Parse(CoveragePlanId));
            }

            // The remaining saves run in this order, and an exception from any earlier await stops
            // all the saves that follow it.
            await _coveragePlansAppService.SaveConcessionPage(concessionPagedto);

            await _coveragePlansAppService.SaveBenefits(CoveragePlanId, benefitsDto);

            // The health-up rules go through exactly as posted, keyed by the plan id string.
            await _coveragePlansAppService.UpdateCompanyHealthUpRankRules(CoveragePlanId, form.CompanyHealthUpRules);

        }
    }
}
