/*
 * Installer that installation tools pick up through RunInstaller(true). After both install and
 * uninstall, it passes the same shortcut name to HyperlinkNavigator.OpenUrl.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Designer.Core.Entity;
using Designer.Core;
using System.ComponentModel;
using System.Configuration.Install;

[RunInstaller(true)]
public sealed class ServiceInstaller : Installer
{
    public ServiceInstaller()
    {
    }

    protected override void OnAfterUninstall(System.Collections.IDictionary savedState)
    {
        HyperlinkNavigator.OpenUrl("MockupCreator.lnk");
    }

    protected override void OnAfterInstall(System.Collections.IDictionary savedState)
    {
        HyperlinkNavigator.OpenUrl("MockupCreator.lnk");
    }
}
