// Stand-in for ABP's Volo.Abp.AspNetCore.Mvc.UI.Bootstrap (not served): the abp-button,
// abp-loader-button and suppress-events tag helpers that the views use.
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

/// <summary>A submit button for a page handler: it posts its form to the handler, keeping the
/// page's query, and shows an icon and a text.</summary>
[HtmlTargetElement("abp-loader-button", TagStructure = TagStructure.NormalOrSelfClosing)]
public class AbpLoaderButtonTagHelper : TagHelper
{
    [Microsoft.AspNetCore.Mvc.ViewFeatures.ViewContext]
    [HtmlAttributeNotBound]
    public Microsoft.AspNetCore.Mvc.Rendering.ViewContext ViewContext { get; set; }

    public string ButtonType { get; set; } = "Primary";

    public string Text { get; set; }

    public string Icon { get; set; }

    [HtmlAttributeName("asp-page-handler")]
    public string PageHandler { get; set; }

    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        var query = System.Web.HttpUtility.ParseQueryString(ViewContext.HttpContext.Request.QueryString.Value ?? "");
        query["handler"] = PageHandler;
        output.TagName = "button";
        output.TagMode = TagMode.StartTagAndEndTag;
        output.Attributes.SetAttribute("formaction", ViewContext.HttpContext.Request.Path + "?" + query);
        output.Attributes.SetAttribute("class", "btn btn-" + ButtonType.ToLowerInvariant());
        output.Content.SetHtmlContent($"<i class=\"fa fa-{Icon}\"></i> ");
        output.Content.Append(Text);
    }
}

/// <summary>Renders its content without a wrapper element of its own.</summary>
[HtmlTargetElement("suppress-events")]
public class SuppressEventsTagHelper : TagHelper
{
    public override void Process(TagHelperContext context, TagHelperOutput output) => output.TagName = null;
}
