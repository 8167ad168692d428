// Stand-in for ABP's Volo.Abp.AspNetCore.Mvc.UI.Bootstrap (not served): the abp-button tag helper
// that the views use.
using Microsoft.AspNetCore.Mvc.TagHelpers;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers;

[HtmlTargetElement("abp-button")]
public class AbpButtonTagHelper : TagHelper
{
    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        output.TagName = "button";
        output.TagMode = TagMode.StartTagAndEndTag;
        if (!output.Attributes.ContainsName("type"))
        {
            output.Attributes.SetAttribute("type", "button");
        }
        output.AddClass("btn", System.Text.Encodings.Web.HtmlEncoder.Default);
    }
}
