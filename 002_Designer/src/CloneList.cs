using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using System.Windows.Resources;

#region
using System.Diagnostics.CodeAnalysis;
using System.Windows.Markup;
#endregion
using Designer.Core.Entity;
using Designer.Core.Collection;
using Designer.Core.Documents;

#region INTERNAL SEALED CLASS CLONELIST
/// <summary>
/// Help for making a clone of a list of support objects 
/// </summary>
/// <typeparam name="T0"></typeparam>
internal sealed class CloneList<T0> where T0 : ICloneable
{
    /// <summary>
    /// Gets the clone of elements.
    /// </summary>
    /// <param name="original">The original.</param>
    /// <returns>List of supportive objects</returns>
    public static List<T0> CloneAll(IEnumerable<T0> original)
    {
        // A null source yields an empty list, never null, so callers need no null check.
        List<T0> result = new List<T0>();
        if (original != null)
        {
            foreach (T0 unit in original)
            {
                // Items are cloned one by one and keep their order. The cast throws if an item's
                // Clone returns something that is not a T0.
                result.Add((T0)unit.Clone());
            }
        }
        return result;
    }
}
#endregion
