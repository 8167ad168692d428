// Stand-in for ABP's Volo.Abp.AspNetCore.Mvc.UI.Widgets (not served): the widget attribute that
// names a view component's scripts and refresh route, and the widget manager the views inject.
namespace Volo.Abp.AspNetCore.Mvc.UI.Widgets;

[AttributeUsage(AttributeTargets.Class)]
public class WidgetAttribute : Attribute
{
    public string[] ScriptFiles { get; set; }

    public string RefreshUrl { get; set; }
}

public interface IWidgetManager
{
}

public class WidgetManager : IWidgetManager
{
}
