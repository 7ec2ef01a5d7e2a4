/*
 * Localized default display strings read from the embedded Flow resource set. Each property does a
 * fresh lookup under the current UI culture on every access. When the key or the resource set is
 * missing, it returns the hard-coded fallback.
 */
using System.Globalization;
using System.Resources;

namespace BRAVANIA.Flow.Models;

/// <summary>
/// BRAVANIA.Flow 模块默认展示名。运行时以 Foundation 激活项目为准。
/// </summary>
public static class FlowUiDefaults
{
    private static readonly ResourceManager ResourceManager = new(
        "BRAVANIA.Flow.Resources.Localization.Flow",
        typeof(FlowUiDefaults).Assembly);

    public static string MainFlowName => GetString("UiMainFlowName", "Main");

    public static string DefaultGroupHeader => GetString("UiDefaultGroupHeader", "分组");

    public static string SuccessMessage => GetString("UiSuccessMessage", "执行成功");

    public static string FailureMessage => GetString("UiFailureMessage", "执行失败");

    private static string GetString(string key, string fallback)
    {
        try
        {
            // GetString returns null for an absent key, so the fallback covers that case.
            return ResourceManager.GetString(key, CultureInfo.CurrentUICulture) ?? fallback;
        }
        catch (MissingManifestResourceException)
        {
            // Reached when the resource set is not embedded at all, so lookups still return text
            // instead of throwing.
            return fallback;
        }
    }
}
