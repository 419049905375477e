using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

#region
using Designer.Core.Entity;
using Designer.Core.Collection;
using Microsoft.Win32;
#endregion

#region INTERNAL SEALED CLASS REGISTRYSETTINGS
/// <summary>
/// Registry (Windows) management helper class.
/// </summary>
internal sealed class RegistrySettings
{
    private RegistryKey startupKey;
    private RegistryKey baseKey;

    /// <summary>
    /// Open registry key with HKEY_CURRENT_USER\\Software\\Mockup Designer
    /// </summary>
    public RegistryKey OpenSettings()
    {
        startupKey = Registry.CurrentUser;
        // One-argument OpenSubKey opens the key read-only and returns null when the subkey is
        // absent, so writing needs CreateSettings.
        baseKey = startupKey.OpenSubKey("Software\\Mockup Designer");
        return baseKey;
    }
    /// <summary>
    /// Create registry key HKEY_CURRENT_USER\\Software\\Mockup Designer
    /// </summary>
    public RegistryKey CreateSettings()
    {
        if (startupKey == null)
        {
            startupKey = Registry.CurrentUser;
        }
        // Opens the subkey writable, creating it if absent.
        baseKey = startupKey.CreateSubKey("Software\\Mockup Designer");
        return baseKey;
    }

    /// <summary>
    /// Gets the date time value.
    /// </summary>
    /// <param name="valueKey">The value key.</param>
    /// <returns>DateTime value</returns>
    public DateTime? ReadDateTime(string valueKey)
    {
        // OpenSettings or CreateSettings must run first. A missing value, or one that will not
        // convert, gives null.
        Object value = baseKey.GetValue(valueKey);
        if (value != null)
        {
            try
            {
                long intValue = Convert.ToInt64(value);
                return DateTime.FromBinary(intValue);
            }
            catch (Exception)
            {
            }
        }
        return null;
    }

    /// <summary>
    /// Sets the date time value.
    /// </summary>
    /// <param name="valueKey">The value key.</param>
    /// <param name="date">The date.</param>
    public void WriteDateTime(string valueKey, DateTime date) {
        // Stored in the 64-bit ToBinary form, which ReadDateTime reverses.
        baseKey.SetValue(valueKey, date.ToBinary(), RegistryValueKind.QWord);
    }

    /// <summary>
    /// Closes registy keys
    /// </summary>
    public void CloseKeys()
    {
        if (baseKey != null)
        {
            // The fields are not cleared, so the keys must not be used after closing.
            baseKey.Close();
        }
        if (startupKey != null)
        {
            startupKey.Close();
        }
    }
}
#endregion
