/*
 * Kinds of document a coverage plan carries: common files or benefits files.
 */
namespace Melteria.Shared.DocumentTypes;

public enum CoveragePlanDocumentType
{
    CommonFiles,
    BenefitsFiles
}
