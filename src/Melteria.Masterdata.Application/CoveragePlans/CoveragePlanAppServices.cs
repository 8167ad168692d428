/*
 * Implements the coverage plan services over MasterdataDbContext. A plan is one CoveragePlan row
 * whose concession page, eligibility rules and health-up ranks are stored as JSON text. Its
 * documents are separate CoveragePlanDocument rows keyed by plan id and file type. All four
 * services share a base that loads a plan by id, throwing KeyNotFoundException when none exists,
 * and turns stored JSON back into objects. Every save loads the tracked plan, overwrites one
 * section and calls SaveChangesAsync, so sections saved by different calls do not touch each
 * other.
 */
using AbpExt.FileManagement.Documents;
using Melteria.Masterdata.Benefits.Dto;
using Melteria.Masterdata.Concessions.Dto;
using Melteria.Masterdata.CoveragePlan;
using Melteria.Masterdata.CoveragePlan.Dto;
using Melteria.Masterdata.CoveragePlans.Dto;
using Melteria.Masterdata.HealthUpRanks;
using Melteria.Masterdata.HealthUpRanks.Dto;
using Melteria.Masterdata.Providers;
using Melteria.Shared.DocumentTypes;
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Volo.Abp.Application.Services;

namespace Melteria.Masterdata.CoveragePlans;

/// <summary>A product's coverage plan for one provider type; its concessions, eligibility rules and
/// health-up ranks are kept as JSON.</summary>
public class CoveragePlan : Entity
{
    public ProviderType ProviderType { get; set; }
    public string ProductName { get; set; }
    public int ProdYear { get; set; }
    public string ContactName { get; set; }
    public string ContactJobTitle { get; set; }
    public string ContactEmail { get; set; }
    public string ContactPhone { get; set; }
    public bool Approved { get; set; }
    public DateTime BenefitsUploadDate { get; set; }
    public string BenefitsName { get; set; }
    /// <summary>
    /// JSON of ConcessionPageFormData, null until a concession page is first saved.
    /// </summary>
    public string ConcessionPage { get; set; }
    public string EligibilityRules { get; set; }
    /// <summary>
    /// Set from SaveEligibilityRules.DocileFileId whenever the rules are saved.
    /// </summary>
    public DateTime EligibilityRulesDluc { get; set; }
    /// <summary>
    /// JSON of a HealthUpRankDto list, replaced whole on each save.
    /// </summary>
    public string HealthUpRanks { get; set; }
}

/// <summary>A stored document; one with no coverage plan is a provider document.</summary>
public class CoveragePlanDocument : Entity
{
    public Guid? CoveragePlanId { get; set; }
    public CoveragePlanDocumentType FileType { get; set; }
    public string DocumentName { get; set; }
    public int NumberOfFiles { get; set; }
    /// <summary>
    /// For an approver file this is the full address text; for other documents it is the document's
    /// first download token.
    /// </summary>
    public string DownloadToken { get; set; }
}

public abstract class CoveragePlanAppServiceBase(MasterdataDbContext dbContext) : ApplicationService
{
    protected MasterdataDbContext DbContext => dbContext;

    /// <summary>
    /// FindAsync looks in the context before querying and returns the tracked entity, so changes
    /// made to it are written by the next SaveChangesAsync.
    /// </summary>
    protected async Task<CoveragePlan> GetPlanAsync(Guid id) =>
        await dbContext.Set<CoveragePlan>().FindAsync(id) ?? throw new KeyNotFoundException($"There is no coverage plan with id {id}.");

    /// <summary>
    /// Guid.Parse throws FormatException before any query when the text is not a Guid.
    /// </summary>
    protected async Task<CoveragePlan> GetPlanAsync(string id) => await GetPlanAsync(Guid.Parse(id));

    /// <summary>
    /// Null text, meaning the section was never saved, gives a new empty T; the JSON text null
    /// deserializes to null, so a section saved as null reads back as null.
    /// </summary>
    protected static T FromJson<T>(string json) where T : new() => json == null ? new T() : JsonConvert.DeserializeObject<T>(json);
}

[Authorize]
public class CoveragePlanAppService(MasterdataDbContext dbContext) : CoveragePlanAppServiceBase(dbContext), ICoveragePlanAppService
{
    /// <summary>
    /// Maps the plan's columns; the provider type name comes from the enum's ToString, so Clinic
    /// gives "Clinic" and an undefined value gives its number.
    /// </summary>
    public async Task<CoveragePlanDto> GetCoveragePlanById(Guid id)
    {
        var plan = await GetPlanAsync(id);
        return new CoveragePlanDto
        {
            Id = plan.Id,
            ProvType = new ProviderTypeDto { Id = plan.ProviderType, Name = plan.ProviderType.ToString() },
            ProductName = plan.ProductName,
            ProdYear = plan.ProdYear,
            ContactName = plan.ContactName,
            ContactJobTitle = plan.ContactJobTitle,
            ContactEmail = plan.ContactEmail,
            ContactPhone = plan.ContactPhone,
            BenefitsUploadDate = plan.BenefitsUploadDate,
            CoveragePlans = new BenefitsDto { Name = plan.BenefitsName }
        };
    }

    /// <summary>Records the approver's file, named by the last segment of its address.</summary>
    public Task SetApproverDocileFiles(Uri files, string coveragePlanId)
    {
        // The caller does not await this, so the work is done before it returns.
        DbContext.Add(new CoveragePlanDocument
        {
            CoveragePlanId = Guid.Parse(coveragePlanId),
            FileType = CoveragePlanDocumentType.CommonFiles,
            DocumentName = files.Segments.Last(),
            NumberOfFiles = 1,
            DownloadToken = files.ToString()
        });
        // Writes the row synchronously, so it is saved by the time the completed task returns. The
        // name is the last path segment: for .../docs/plan.pdf it is plan.pdf, and for .../docs/
        // it is docs/ with the slash. No existing row is checked, so recording the same address
        // twice gives two rows.
        DbContext.SaveChanges();
        return Task.CompletedTask;
    }

    public async Task<List<DocumentDto>> GetDocileFiles(Guid id) => await DocumentsAsync(id, CoveragePlanDocumentType.BenefitsFiles);

    public async Task<FormDocumentDTO> GetDocileFiles()
    {
        // A null plan id selects the provider-wide common files; CommonFiles and Documents then
        // hold the same list object.
        var documents = await DocumentsAsync(null, CoveragePlanDocumentType.CommonFiles);
        return new FormDocumentDTO { CommonFiles = documents, Documents = documents, FileType = CoveragePlanDocumentType.CommonFiles, FileTypes = CoveragePlanDocumentType.CommonFiles };
    }

    /// <summary>
    /// An unsaved page gives an empty ConcessionPageFormData; a missing plan throws
    /// KeyNotFoundException.
    /// </summary>
    public async Task<ConcessionPageFormData> GetConcessionPageInitials(Guid id) => FromJson<ConcessionPageFormData>((await GetPlanAsync(id)).ConcessionPage);

    public Task SetProviderDocileFiles(FormDocumentDTO input) => AddDocumentsAsync(null, input);

    public Task SetProviderDocileFiles(FormDocumentDTO input, Guid id) => AddDocumentsAsync(id, input);

    /// <summary>Records the documents of the input's file type that are not recorded yet.</summary>
    private async Task AddDocumentsAsync(Guid? coveragePlanId, FormDocumentDTO input)
    {
        // The names already recorded for this plan and file type are loaded once, before the loop,
        // and documents are matched by name only. Entries come from CommonFiles whatever the file
        // type. Duplicates within the input both pass: with a known list of a and an input of a,
        // b, b, two rows named b are added.
        var known = await DocumentsAsync(coveragePlanId, input.FileType);
        foreach (var document in input.CommonFiles.Where(document => known.All(k => k.DocumentName != document.DocumentName)))
        {
            DbContext.Add(new CoveragePlanDocument
            {
                CoveragePlanId = coveragePlanId,
                FileType = input.FileType,
                DocumentName = document.DocumentName,
                NumberOfFiles = document.NumberOfFiles,
                DownloadToken = document.GetFirstDownloadToken()
            });
        }
        // One save covers all added rows; with nothing new it writes nothing.
        await DbContext.SaveChangesAsync();
    }

    /// <summary>
    /// EF Core compares with C# null semantics, so a null plan id matches rows whose CoveragePlanId
    /// is null; each DTO gets a one-item token list.
    /// </summary>
    private Task<List<DocumentDto>> DocumentsAsync(Guid? coveragePlanId, CoveragePlanDocumentType fileType) => DbContext.Set<CoveragePlanDocument>()
        .Where(document => document.CoveragePlanId == coveragePlanId && document.FileType == fileType)
        .OrderBy(document => document.DocumentName)
        .Select(document => new DocumentDto { DocumentName = document.DocumentName, NumberOfFiles = document.NumberOfFiles, DownloadTokens = new List<string> { document.DownloadToken } })
        .ToListAsync();
}

[Authorize]
public class HealthUpRankAppService(MasterdataDbContext dbContext) : CoveragePlanAppServiceBase(dbContext), IHealthUpRankAppService
{
    /// <summary>
    /// A plan with no ranks saved gives an empty list.
    /// </summary>
    public async Task<List<HealthUpRankDto>> GetHealthUpRanksByCoveragePlanId(Guid coveragePlanId) =>
        FromJson<List<HealthUpRankDto>>((await GetPlanAsync(coveragePlanId)).HealthUpRanks);
}

[Authorize]
public class EligibilityRuleAppService(MasterdataDbContext dbContext) : CoveragePlanAppServiceBase(dbContext), IEligibilityRuleAppService
{
    public async Task<(EligibilityRulesDto, DateTime)> GetEligibilityRules(Guid id)
    {
        var plan = await GetPlanAsync(id);
        // The null check comes first because FromJson would turn a never-saved section into an
        // empty object; here it stays null.
        return (plan.EligibilityRules == null ? null : FromJson<EligibilityRulesDto>(plan.EligibilityRules), plan.EligibilityRulesDluc);
    }
}

[Authorize]
public class CoveragePlansAppService(MasterdataDbContext dbContext) : CoveragePlanAppServiceBase(dbContext), ICoveragePlansAppService
{
    public async Task SaveCoveragesPrimaryInformation(CoveragePrimaryInformationDto input)
    {
        var plan = await GetPlanAsync(input.CoveragePlanId);
        (plan.ContactName, plan.ContactJobTitle, plan.ContactEmail, plan.ContactPhone, plan.Approved) =
            (input.ContactName, input.ContactJobTitle, input.ContactEmail, input.ContactPhone, input.Approved);
        // A default date (DateTime.MinValue) leaves the stored upload date unchanged, while the
        // five contact fields above are always overwritten.
        if (input.BenefitsUploadDate != default)
        {
            plan.BenefitsUploadDate = input.BenefitsUploadDate;
        }
        await DbContext.SaveChangesAsync();
    }

    public async Task SaveEligibilityRules(SaveEligibilityRules input)
    {
        var plan = await GetPlanAsync(input.CoveragePlanId);
        // Null rules are stored as the JSON text null, which GetEligibilityRules reads back as
        // null.
        plan.EligibilityRules = JsonConvert.SerializeObject(input.EligibilityRules);
        plan.EligibilityRulesDluc = input.DocileFileId;
        await DbContext.SaveChangesAsync();
    }

    public async Task SaveConcessionPage(ConcessionPageDto input)
    {
        var plan = await GetPlanAsync(input.CoveragePlanId);
        // Name and ContextPage are not stored, and the int is cast to IncludeOrExclude without a
        // range check. Each provider's Level becomes Model and its ProviderCategory becomes
        // Category. A null SelectedProviders list makes Select throw.
        plan.ConcessionPage = JsonConvert.SerializeObject(new ConcessionPageFormData
        {
            HowFurtherCountToward = input.HowFurtherCountToward,
            When = input.When,
            WhenOther = input.WhenOther,
            IconInfoText = input.IconInfoText,
            IncludeOrExclude = (IncludeOrExclude)input.IncludeOrExclude,
            DoesNetwork = input.DoesNetwork,
            OtherBasedOnDeductible = input.OtherBasedOnDeductible,
            OtherDeductibleText = input.OtherDeductibleText,
            TimeStamp = input.TimeStamp,
            SelectedProviders = input.SelectedProviders.Select(provider => new Providers.Dto.ProviderModelDto
            {
                Id = provider.Id, Code = provider.Code, Name = provider.Name, Model = provider.Level, Category = provider.ProviderCategory
            }).ToList()
        });
        await DbContext.SaveChangesAsync();
    }

    public async Task SaveBenefits(string coveragePlanId, BenefitsDto input)
    {
        (await GetPlanAsync(coveragePlanId)).BenefitsName = input.Name;
        // The benefits name is replaced; a null input throws before anything is saved.
        await DbContext.SaveChangesAsync();
    }

    public async Task UpdateCompanyHealthUpRankRules(string coveragePlanId, CompanyHealthUpRulesDto input)
    {
        (await GetPlanAsync(coveragePlanId)).HealthUpRanks = JsonConvert.SerializeObject(input.Ranks);
        // The whole rank list is replaced by the serialized input list.
        await DbContext.SaveChangesAsync();
    }
}
