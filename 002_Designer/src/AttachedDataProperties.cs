/*
 * Registers an attached property named "DataSource" holding any object, and reads or writes it on
 * any DependencyObject through GetAttachedData and SetAttachedData.
 */
using System.Windows.Controls;
using System.Windows;
using System.Diagnostics.CodeAnalysis;

#region
#endregion

internal sealed class AttachedDataProperties {
    public static readonly DependencyProperty AttachedData = DependencyProperty.RegisterAttached("DataSource", typeof(object), typeof(AttachedDataProperties));
    public static object GetAttachedData(DependencyObject obj) {
        return obj.GetValue(AttachedData);
    }
    public static void SetAttachedData(DependencyObject obj, object value) {
        obj.SetValue(AttachedData, value);
    }
}
