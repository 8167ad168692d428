/*
 * Declares the contracts and data shapes for editing a product's coverage plan: its header and
 * contact data, provider documents, concession page, eligibility rules and health-up ranks.
 * CoveragePlansFormData gathers every section of the edit form, and its ConvertToDto and
 * FormModel.ConvertToDto cut out the parts the save calls take. The concession page has two
 * shapes. ConcessionPageDto is what a save receives, with the include/exclude choice as an int and
 * providers as SelectedProvider4ConcessionsDto. ConcessionPageFormData is what is stored and read
 * back, with the enum and ProviderModelDto. Several services take plan ids as strings, which must
 * parse as a Guid.
 */
using AbpExt.FileManagement.Documents;
using Melteria.Masterdata.Benefits.Dto;
using Melteria.Masterdata.Concessions.Dto;
using Melteria.Masterdata.CoveragePlan.Dto;
using Melteria.Masterdata.CoveragePlans.Dto;
using Melteria.Masterdata.HealthUpRanks.Dto;
using Melteria.Masterdata.Providers;
using Melteria.Masterdata.Providers.Dto;
using Melteria.Shared.DocumentTypes;
using Melteria.Shared.Dto;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;

namespace Melteria.Masterdata.Providers
{
    /// <summary>
    /// Members are numbered from 0 in order, so Hospital is 0 and Pharmacy is 3; adding a member
    /// anywhere but at the end renumbers the ones after it.
    /// </summary>
    public enum ProviderType
    {
        Hospital,
        Clinic,
        Laboratory,
        Pharmacy
    }
}

namespace Melteria.Masterdata.Providers.Dto
{
    /// <summary>
    /// Provider entry stored inside the concession page; when a page is saved, Model receives the
    /// provider's Level and Category receives its ProviderCategory.
    /// </summary>
    public class ProviderModelDto
    {
        public Guid Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Model { get; set; }
        public string Category { get; set; }
    }
}

namespace Melteria.Masterdata.CoveragePlan
{
    public interface ICoveragePlanAppService : IApplicationService
    {
        Task<CoveragePlanDto> GetCoveragePlanById(Guid id);
        /// <summary>
        /// coveragePlanId is a string that must parse as a Guid, and the last path segment of the
        /// Uri becomes the document name.
        /// </summary>
        Task SetApproverDocileFiles(Uri files, string coveragePlanId);
        /// <summary>
        /// With a plan id this returns that plan's benefits files; the overload without one returns
        /// the provider-wide common files wrapped in a FormDocumentDTO.
        /// </summary>
        Task<List<DocumentDto>> GetDocileFiles(Guid id);
        Task<FormDocumentDTO> GetDocileFiles();
        Task<ConcessionPageFormData> GetConcessionPageInitials(Guid id);
        /// <summary>
        /// Without an id the documents are recorded as provider-wide, and with one they are
        /// recorded under that plan; in both cases documents whose names are already recorded are
        /// skipped.
        /// </summary>
        Task SetProviderDocileFiles(FormDocumentDTO input);
        Task SetProviderDocileFiles(FormDocumentDTO input, Guid id);
    }

    public interface IEligibilityRuleAppService : IApplicationService
    {
        /// <summary>
        /// Returns the rules together with the date kept beside them; the rules are null while none
        /// have been saved.
        /// </summary>
        Task<(EligibilityRulesDto, DateTime)> GetEligibilityRules(Guid id);
    }
}

namespace Melteria.Masterdata.CoveragePlan.Dto
{
    public class CoveragePlanDto : EntityDto<Guid>
    {
        /// <summary>
        /// Created empty so callers can set its fields without a null check.
        /// </summary>
        public ProviderTypeDto ProvType { get; set; } = new();
        public string ProductName { get; set; }
        public int ProdYear { get; set; }
        public string ContactName { get; set; }
        public string ContactJobTitle { get; set; }
        public string ContactEmail { get; set; }
        public string ContactPhone { get; set; }
        public DateTime BenefitsUploadDate { get; set; }
        public BenefitsDto CoveragePlans { get; set; }
    }

    public class ProviderTypeDto
    {
        public ProviderType Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// CommonFiles is the list a save reads, filtered by FileType. A read of the common files fills
    /// CommonFiles and Documents with the same list and sets both FileType and FileTypes.
    /// CommonFiles and CardFeatures start empty, while Documents starts null.
    /// </summary>
    public class FormDocumentDTO
    {
        public List<DocumentDto> CommonFiles { get; set; } = [];
        public List<CardFeatureDTO> CardFeatures { get; set; } = [];
        public List<DocumentDto> Documents { get; set; }
        public CoveragePlanDocumentType FileTypes { get; set; }
        public CoveragePlanDocumentType FileType { get; set; }
    }

    public class CardFeatureDTO
    {
        public string Name { get; set; }
    }
}

namespace Melteria.Masterdata.Benefits.Dto
{
    public class BenefitsDto
    {
        public string Name { get; set; }
    }
}

namespace Melteria.Masterdata.HealthUpRanks
{
    public interface IHealthUpRankAppService : IApplicationService
    {
        Task<List<HealthUpRankDto>> GetHealthUpRanksByCoveragePlanId(Guid coveragePlanId);
    }
}

namespace Melteria.Masterdata.HealthUpRanks.Dto
{
    public class HealthUpRankDto
    {
        public string Name { get; set; }
        public int Rank { get; set; }
    }

    public class CompanyHealthUpRulesDto
    {
        public List<HealthUpRankDto> Ranks { get; set; } = [];

        /// <summary>
        /// Wraps the given list without copying it, so later changes to that list show in the
        /// result.
        /// </summary>
        public static CompanyHealthUpRulesDto Convert(List<HealthUpRankDto> ranks) => new() { Ranks = ranks };
    }
}

namespace Melteria.Masterdata.Concessions.Dto
{
    /// <summary>
    /// Include is 0 and Exclude is 1; ConcessionPageDto sends the choice as that number.
    /// </summary>
    public enum IncludeOrExclude
    {
        Include,
        Exclude
    }

    public class ConcessionPageFormData
    {
        public string HowFurtherCountToward { get; set; }
        public string When { get; set; }
        public string WhenOther { get; set; }
        public string IconInfoText { get; set; }
        public List<ProviderModelDto> SelectedProviders { get; set; } = [];
        public string ProviderCategory { get; set; }
        public string ProviderName { get; set; }
        public IncludeOrExclude IncludeOrExclude { get; set; }
        public bool DoesNetwork { get; set; }
        public string OtherBasedOnDeductible { get; set; }
        public string OtherDeductibleText { get; set; }
        /// <summary>
        /// Tuple element names exist only at compile time, so when the page is stored as JSON the
        /// three parts are written as Item1, Item2 and Item3.
        /// </summary>
        public (DateTime startTime, DateTime stopTime, TimeSpan timeSpent) TimeStamp { get; set; }
    }

    public class ConcessionPageVM : ConcessionPageFormData
    {
    }

    /// <summary>
    /// The primary constructor values are kept in get-only properties; the provider sequence and
    /// the file list are held as given, not copied.
    /// </summary>
    public class ConcessionPageConfig(string name, IEnumerable<ProviderModelDto> providers, List<DocumentDto> files)
    {
        public string Name { get; } = name;
        public IEnumerable<ProviderModelDto> Providers { get; } = providers;
        public List<DocumentDto> Files { get; } = files;
    }

    /// <summary>
    /// Provider as a concession save sends it; Level and ProviderCategory end up in
    /// ProviderModelDto's Model and Category.
    /// </summary>
    public class SelectedProvider4ConcessionsDto
    {
        public Guid Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Level { get; set; }
        public string ProviderCategory { get; set; }
    }

    /// <summary>
    /// What a concession page save receives; CoveragePlanId must parse as a Guid, and Name and
    /// ContextPage are not part of what is stored.
    /// </summary>
    public class ConcessionPageDto
    {
        public string CoveragePlanId { get; set; }
        public string Name { get; set; }
        public string ContextPage { get; set; }
        public string HowFurtherCountToward { get; set; }
        public string When { get; set; }
        public string WhenOther { get; set; }
        public string IconInfoText { get; set; }
        public List<SelectedProvider4ConcessionsDto> SelectedProviders { get; set; } = [];
        /// <summary>
        /// Cast to IncludeOrExclude on save without a range check, so 0 gives Include, 1 gives
        /// Exclude, and any other number is stored as that number.
        /// </summary>
        public int IncludeOrExclude { get; set; }
        public string OtherBasedOnDeductible { get; set; }
        public bool DoesNetwork { get; set; }
        public string OtherDeductibleText { get; set; }
        public (DateTime, DateTime, TimeSpan) TimeStamp { get; set; }
    }
}

namespace Melteria.Masterdata.CoveragePlans
{
    public interface ICoveragePlansAppService : IApplicationService
    {
        /// <summary>
        /// Overwrites the contact fields and the approval flag; a default BenefitsUploadDate leaves
        /// the stored date as it is.
        /// </summary>
        Task SaveCoveragesPrimaryInformation(CoveragePrimaryInformationDto input);
        Task SaveEligibilityRules(SaveEligibilityRules input);
        Task SaveConcessionPage(ConcessionPageDto input);
        /// <summary>
        /// The string plan ids here must parse as a Guid, and each call replaces only its own
        /// section of the plan.
        /// </summary>
        Task SaveBenefits(string coveragePlanId, BenefitsDto input);
        Task UpdateCompanyHealthUpRankRules(string coveragePlanId, CompanyHealthUpRulesDto input);
    }
}

namespace Melteria.Masterdata.CoveragePlans.Dto
{
    /// <summary>
    /// Gathers all sections of the coverage plan form; Benefits, EligibilityRules and
    /// CoveragePlanDocuments start null, and the other sections start as empty objects.
    /// </summary>
    public class CoveragePlansFormData
    {
        public Guid CoveragePlanId { get; set; }
        public ContextFormData Context { get; set; } = new();
        public ProviderType ProviderId { get; set; }
        public ContactInformation ContactInfo { get; set; } = new();
        public DateTime BenefitsDluc { get; set; }
        public BenefitsDto Benefits { get; set; }
        public CompanyHealthUpRulesDto CompanyHealthUpRules { get; set; } = new();
        public ConcessionPageFormData ConcessionPage { get; set; } = new();
        public EligibilityRulesDto EligibilityRules { get; set; }
        public DateTime EligibilityRulesDluc { get; set; }
        public FormDocumentDTO ProviderDocuments { get; set; } = new();
        public List<DocumentDto> CoveragePlanDocuments { get; set; }

        /// <summary>
        /// Copies the contact section and converts BenefitsDluc into the given zone.
        /// TimeZoneInfo.ConvertTime reads the value's Kind: it converts from UTC or from local
        /// time, and it treats an unspecified kind as local.
        /// </summary>
        public CoveragePrimaryInformationDto ConvertToDto(TimeZoneInfo timeZone) => new()
        {
            CoveragePlanId = CoveragePlanId,
            ContactName = ContactInfo.Name,
            ContactJobTitle = ContactInfo.JobTitle,
            ContactEmail = ContactInfo.Email,
            ContactPhone = ContactInfo.Phone,
            Approved = ContactInfo.Approved,
            BenefitsUploadDate = TimeZoneInfo.ConvertTime(BenefitsDluc, timeZone)
        };
    }

    public class ContextFormData
    {
        public string ProductId { get; set; }
        public string ReturnUrl { get; set; }
        public string ReturnUrlHash { get; set; }
    }

    public class ContactInformation
    {
        public string Name { get; set; }
        public string JobTitle { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public bool Approved { get; set; }
    }

    public class CoveragePrimaryInformationDto
    {
        public Guid CoveragePlanId { get; set; }
        public string ContactName { get; set; }
        public string ContactJobTitle { get; set; }
        public string ContactEmail { get; set; }
        public string ContactPhone { get; set; }
        public bool Approved { get; set; }
        public DateTime BenefitsUploadDate { get; set; }
    }

    public static class FormModel
    {
        /// <summary>
        /// A form without benefits gives a DTO whose Name is null instead of throwing.
        /// </summary>
        public static BenefitsDto ConvertToDto(CoveragePlansFormData form) => new() { Name = form.Benefits?.Name };
    }

    public class EligibilityRulesDto
    {
        public NoteDto Text { get; set; }
        public NoteDto Additional { get; set; }
    }

    /// <summary>
    /// DocileFileId holds a DateTime, which the save writes to the plan's EligibilityRulesDluc, the
    /// date returned with the rules.
    /// </summary>
    public class SaveEligibilityRules
    {
        public Guid CoveragePlanId { get; set; }
        public DateTime DocileFileId { get; set; }
        public EligibilityRulesDto EligibilityRules { get; set; }
        public string Name { get; set; }
    }
}

namespace Melteria.Masterdata.ExclusionMasters.Dto
{
    /// <summary>What the eligibility rules container renders: its element names, the rule text,
    /// notes and documents.</summary>
    public class EligibilityRulesOptions
    {
        public string UploadFilesNames { get; set; }
        public string ElementId { get; set; }
        public string ElementName { get; set; }
        public string ElemItemName { get; set; }
        public string UploadBtnId { get; set; }
        public string Name { get; set; }
        public string Radio { get; set; }
        public string AddedWhenChecked { get; set; }
        public bool ViewMode { get; set; }
        public string TextValue { get; set; }
        public NoteDto Notes { get; set; }
        public List<DocumentDto> Documents { get; set; }
        public EligibleRadio EligibleRadios { get; set; }
        public UploadManager UploadManager { get; set; }

        public class EligibleRadio
        {
            public string ElementId { get; set; }
            public string ElementName { get; set; }
        }
    }

    public class UploadManager
    {
        public string Name { get; set; }
    }
}
