/*
 * Gives typed access to the Designer.Properties.Resources string table of this assembly. It does
 * so through a ResourceManager created on first use and then reused. Each string property looks up
 * its key under the stored culture; while that culture is null, ResourceManager falls back to the
 * current UI culture.
 */
namespace Designer.Properties;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal sealed class Resources
{

    private static global::System.Resources.ResourceManager _resourceMan;

    private static global::System.Globalization.CultureInfo _resourceCulture;

    internal Resources()
    {
    }

    internal static global::System.Resources.ResourceManager GetResourceManager()
    {
        // Created lazily, so no resource lookup cost is paid until the first string is read.
        if (object.ReferenceEquals(_resourceMan, null))
        {
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Designer.Properties.Resources", typeof(Resources).Assembly);
            _resourceMan = temp;
        }
        return _resourceMan;
    }

    internal static global::System.Globalization.CultureInfo GetCulture()
    {
        return _resourceCulture;
    }

    /// <summary>
    /// Affects every later string property read, since all of them pass this culture to GetString.
    /// </summary>
    internal static void SetCulture(global::System.Globalization.CultureInfo culture)
    {
        _resourceCulture = culture;
    }

    internal static string SErrorPaste
    {
        get { return GetResourceManager().GetString("SErrorPaste", _resourceCulture); }
    }

    internal static string SInfLastDay
    {
        get { return GetResourceManager().GetString("SInfLastDay", _resourceCulture); }
    }

    internal static string SInfOutOfDate
    {
        get { return GetResourceManager().GetString("SInfOutOfDate", _resourceCulture); }
    }
}
