using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

namespace Iconifier
{
    /// <summary>
    /// Lays a form's localized resources, when the assembly holds any for it, over the texts set by
    /// InitializeComponent: First the form itself, Second its controls, Third the controls inside
    /// those. Without such resources everything stays as it is.
    /// </summary>
    internal static class Loader
    {
        private static void Apply(Form form, Control.ControlCollection controls, bool nested)
        {
            ComponentResourceManager resources = new ComponentResourceManager(form.GetType());
            try
            {
                if (controls == null)
                    resources.ApplyResources(form, "$this");
                else
                    foreach (Control control in controls)
                        if (nested)
                            foreach (Control child in control.Controls)
                                resources.ApplyResources(child, child.Name);
                        else
                            resources.ApplyResources(control, control.Name);
            }
            catch (MissingManifestResourceException) { }
        }

        internal static class First
        {
            internal static void load_resources(Form form) { Apply(form, null, false); }
        }

        internal static class Second
        {
            internal static void load_resources(Form form) { Apply(form, form.Controls, false); }
        }

        internal static class Third
        {
            internal static void load_resources(Form form) { Apply(form, form.Controls, true); }
        }
    }
}
