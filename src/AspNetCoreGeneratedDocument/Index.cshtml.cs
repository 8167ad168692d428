/*
 * Part of a coverage-plan edit page that emits small pieces of output: two methods write the same
 * newline-and-indentation run, and six Discount/Increase method pairs each write the entry that L
 * returns for their key. None of the methods awaits anything, so each finishes synchronously and
 * returns an already completed task.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.RazorPages;

namespace AspNetCoreGeneratedDocument;

internal sealed partial class Pages_CoveragePlan_Edit_Index : Page
{
    private async Task WriteFirstIndentation()
    {
        // WriteLiteral writes the string as given, so the newline and spaces reach the output
        // exactly.
        WriteLiteral("\n                                        ");
    }
    private async Task WriteSecondIndentation()
    {
        WriteLiteral("\n                                        ");
    }
    private async Task WriteFirstDiscountLabel()
    {

        // Each label method indexes L with a fixed key and passes the result to Write.
        Write(L["Discount"]);
    }
    private async Task WriteFirstIncreaseLabel()
    {

        Write(L["Increase"]);
    }

    private async Task WriteSecondDiscountLabel()
    {
        Write(L["Discount"]);
    }
    private async Task WriteSecondIncreaseLabel()
    {
        Write(L["Increase"]);
    }
    private async Task WriteThirdDiscountLabel()
    {

        Write(L["Discount"]);
    }
    private async Task WriteThirdIncreaseLabel()
    {
        Write(L["Increase"]);
    }
    private async Task WriteFourthDiscountLabel()
    {

        Write(L["Discount"]);
    }
    private async Task WriteFourthIncreaseLabel()
    {
        Write(L["Increase"]);
    }
    private async Task WriteFifthDiscountLabel()
    {
        Write(L["Discount"]);
    }
    private async Task WriteFifthIncreaseLabel()
    {
        Write(L["Increase"]);
    }
    private async Task WriteSixthDiscountLabel()
    {
        Write(L["Discount"]);
    }
    private async Task WriteSixthIncreaseLabel()
    {
        // The last Increase writer matches the other five exactly.
        Write(L["Increase"]);
    }
}
