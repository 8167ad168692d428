// Stand-in for ABP's Volo.Abp.AspNetCore.Mvc.UI.Bundling (not served): bundle options and the
// abp-script, abp-style, abp-script-bundle and abp-style-bundle tag helpers.
using System.Text;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Razor.TagHelpers;
using Microsoft.Extensions.Options;

namespace Volo.Abp.AspNetCore.Mvc.UI.Bundling;

public enum BundlingMode { None, Bundle, BundleAndMinify }

public class BundleConfiguration
{
    public List<string> Files { get; } = [];

    public BundleConfiguration AddFiles(params string[] files)
    {
        Files.AddRange(files.Except(Files));
        return this;
    }
}

public class BundleConfigurationCollection : Dictionary<string, BundleConfiguration>
{
    public BundleConfigurationCollection Configure(string bundleName, Action<BundleConfiguration> configureAction)
    {
        if (!TryGetValue(bundleName, out var bundle))
        {
            this[bundleName] = bundle = new BundleConfiguration();
        }
        configureAction(bundle);
        return this;
    }
}

public class AbpBundlingOptions
{
    /// <summary>
    /// Defaults to None here; ABP defaults to Auto, which bundles and minifies outside development.
    /// </summary>
    public BundlingMode Mode { get; set; } = BundlingMode.None;
    public BundleConfigurationCollection ScriptBundles { get; } = new();
    public BundleConfigurationCollection StyleBundles { get; } = new();
}

/// <summary>Writes one tag a file; a bundle renders once a request, and with a bundling mode its
/// files are joined into one inline block.</summary>
public abstract class AbpBundleTagHelperBase(IOptions<AbpBundlingOptions> options, IWebHostEnvironment environment) : TagHelper
{
    [Microsoft.AspNetCore.Mvc.ViewFeatures.ViewContext]
    [HtmlAttributeNotBound]
    public Microsoft.AspNetCore.Mvc.Rendering.ViewContext ViewContext { get; set; }

    protected void Render(TagHelperOutput output, bool isScript, IReadOnlyList<string> files, string bundleName = null)
    {
        output.TagName = null;
        if (bundleName != null && !ViewContext.HttpContext.Items.TryAdd("abp-bundle:" + bundleName, true))
        {
            return;
        }
        if (bundleName != null && options.Value.Mode != BundlingMode.None)
        {
            // Files are inlined unminified here, even for BundleAndMinify; ABP instead writes the
            // bundle to a file and links it with one tag.
            var content = new StringBuilder();
            foreach (var file in files)
            {
                using var reader = new StreamReader(environment.WebRootFileProvider.GetFileInfo(file).CreateReadStream());
                content.AppendLine(reader.ReadToEnd());
            }
            output.Content.SetHtmlContent(isScript ? $"<script>{content}</script>" : $"<style>{content}</style>");
            return;
        }
        foreach (var file in files)
        {
            output.Content.AppendHtml(isScript ? $"<script src=\"{file}\"></script>\n" : $"<link rel=\"stylesheet\" href=\"{file}\" />\n");
        }
    }
}

[HtmlTargetElement("abp-script", TagStructure = TagStructure.NormalOrSelfClosing)]
[HtmlTargetElement("abp-style", TagStructure = TagStructure.NormalOrSelfClosing)]
public class AbpFileTagHelper(IOptions<AbpBundlingOptions> options, IWebHostEnvironment environment) : AbpBundleTagHelperBase(options, environment)
{
    public string Src { get; set; }

    public override void Process(TagHelperContext context, TagHelperOutput output) =>
        Render(output, context.TagName == "abp-script", [Src]);
}

[HtmlTargetElement("abp-script-bundle", TagStructure = TagStructure.NormalOrSelfClosing)]
[HtmlTargetElement("abp-style-bundle", TagStructure = TagStructure.NormalOrSelfClosing)]
public class AbpBundleTagHelper(IOptions<AbpBundlingOptions> options, IWebHostEnvironment environment) : AbpBundleTagHelperBase(options, environment)
{
    private readonly AbpBundlingOptions bundlingOptions = options.Value;

    public string Name { get; set; }

    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        var isScript = context.TagName == "abp-script-bundle";
        var bundles = isScript ? bundlingOptions.ScriptBundles : bundlingOptions.StyleBundles;
        Render(output, isScript, bundles.TryGetValue(Name, out var bundle) ? bundle.Files : [], Name);
    }
}
