/*
 * Names two kinds of clipboard copy, shallow and deep, without any behavior.
 */
using System.Windows.Controls;
using System.ComponentModel;

namespace Designer.Core.Entity
{
    internal enum ClipboardCopyType { Shallow, Deep }
}
