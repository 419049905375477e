using System;
using Xunit;

// The trial and the licence key, kept in the (Mono: per-home) registry.
public class LicenseTests
{
    [Fact]
    public void TheTrialRuns30DaysFromTheFirstStartAndAKeyIsRefused()
    {
        string name = new RegistrySettings().CreateSettings().Name;
        Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(name.Substring(name.IndexOf('\\') + 1), false);

        var first = new LicenseInfo();
        first.Load();
        Assert.Equal(30, first.GetRemainingDays());
        Assert.False(first.IsActivated());

        var next = new LicenseInfo();
        next.Load();
        Assert.Equal(29, next.GetRemainingDays());

        Assert.False(next.Activate(Convert.ToBase64String(new byte[128]), "name", "contact", "company"));
        Assert.False(next.IsActivated());
        var afterKey = new LicenseInfo();
        afterKey.Load();
        Assert.False(afterKey.IsActivated());
        Assert.True(afterKey.IsExpired());
    }
}
