/*
 * Declares an internal sealed class with no members, so it has no behaviour.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

#region
using Designer.Core.Entity;
using Designer.Core.Collection;
#endregion

internal sealed class PlaceholderFactory
{
}
