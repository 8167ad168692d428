using System.Collections;
using System.Linq;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace Melteria.Masterdata.Web.TagHelpers;

/// <summary>
/// Renders the list rows of the object that hp-obj names as a table (of class hp-class) of inputs
/// that bind back to it, like teState.CompanyHealthUpRules.Ranks[0].Name.
/// </summary>
[HtmlTargetElement(Attributes = "hp-obj")]
public class HpObjectTagHelper : TagHelper
{
    [HtmlAttributeName("hp-obj")]
    public ModelExpression For { get; set; }

    [HtmlAttributeName("hp-class")]
    public string Class { get; set; }

    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        // "Model.teState.X" names the page model's own teState.X, under which the form binds it.
        var prefix = For.Name.StartsWith("Model.") ? For.Name["Model.".Length..] : For.Name;
        var table = new TagBuilder("table");
        table.AddCssClass(Class ?? string.Empty);
        foreach (var list in For.ModelExplorer.Properties.Where(property => property.Model is IList))
        {
            var items = (IList)list.Model;
            for (var i = 0; i < items.Count; i++)
            {
                var row = new TagBuilder("tr");
                foreach (var property in items[i].GetType().GetProperties())
                {
                    var input = new TagBuilder("input") { TagRenderMode = TagRenderMode.SelfClosing };
                    input.AddCssClass("form-control");
                    input.Attributes["name"] = $"{prefix}.{list.Metadata.PropertyName}[{i}].{property.Name}";
                    input.Attributes["value"] = property.GetValue(items[i])?.ToString();
                    var cell = new TagBuilder("td");
                    cell.InnerHtml.AppendHtml(input);
                    row.InnerHtml.AppendHtml(cell);
                }
                table.InnerHtml.AppendHtml(row);
            }
        }
        output.Content.SetHtmlContent(table);
    }
}
