using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Designer.Controls.Properties
{
    /// <summary>
    /// A property panel of labelled fields in a column. Each field is filled from the edited view when
    /// it is added and again by ReadValues, and written back to the view by LoadValues.
    /// </summary>
    internal abstract class FieldEditor : PropertiesEditor
    {
        private readonly List<Action> reads = new List<Action>();
        private readonly List<Action> writes = new List<Action>();

        protected FieldEditor()
            : base(new StackPanel { Width = 220, Margin = new Thickness(6) })
        {
            Background = Brushes.White;
            Content = _Container;
            Loaded += delegate
            {
                Control first = ((Panel)_Container).Children.OfType<Control>().FirstOrDefault();
                if (first != null)
                {
                    first.Focus();
                }
            };
        }

        protected override void ReadValues()
        {
            foreach (Action read in reads)
            {
                read();
            }
        }

        protected override void LoadValues()
        {
            foreach (Action write in writes)
            {
                write();
            }
        }

        private void Add(string label, Control field, Action read, Action write)
        {
            Panel panel = (Panel)_Container;
            if (label != null)
            {
                panel.Children.Add(new TextBlock { Text = label, Margin = new Thickness(0, 4, 0, 1) });
            }
            panel.Children.Add(field);
            reads.Add(read);
            writes.Add(write);
            read();
        }

        protected TextBox AddText(string label, bool multiline, Func<string> get, Action<string> set)
        {
            TextBox box = new TextBox();
            if (multiline)
            {
                box.AcceptsReturn = true;
                box.TextWrapping = TextWrapping.Wrap;
                box.MinLines = 4;
            }
            Add(label, box, () => box.Text = get() ?? "", () => set(box.Text));
            return box;
        }

        protected void AddCheck(string label, Func<bool> get, Action<bool> set)
        {
            CheckBox box = new CheckBox { Content = label, Margin = new Thickness(0, 4, 0, 0) };
            Add(null, box, () => box.IsChecked = get(), () => set(box.IsChecked == true));
        }

        /// <summary>
        /// A number; text that is no number leaves the view's value as it is.
        /// </summary>
        protected void AddNumber(string label, Func<double> get, Action<double> set)
        {
            AddText(label, false, () => get().ToString(CultureInfo.CurrentCulture), text =>
            {
                double value;
                if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                {
                    set(value);
                }
            });
        }

        /// <summary>
        /// A colour written #AARRGGBB (or a colour name); empty or unreadable text is no colour.
        /// </summary>
        protected void AddBrush(string label, Func<Brush> get, Action<Brush> set)
        {
            AddText(label, false, () =>
            {
                SolidColorBrush brush = get() as SolidColorBrush;
                return brush == null ? "" : brush.Color.ToString(CultureInfo.InvariantCulture);
            }, text =>
            {
                Brush brush = null;
                try
                {
                    brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(text.Trim()));
                }
                catch (FormatException)
                {
                }
                set(brush);
            });
        }

        /// <summary>
        /// Items one a line; empty lines are left out.
        /// </summary>
        protected void AddLines(string label, Func<IEnumerable<string>> get, Action<List<string>> set)
        {
            AddText(label, true, () => string.Join(Environment.NewLine, get()), text => set(text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList()));
        }

        /// <summary>
        /// An item's line starts with the mark when the item has it (checked, selected, open: '*').
        /// </summary>
        protected static string Mark(string text, bool marked, char mark = '*')
        {
            return marked ? mark + text : text;
        }

        /// <summary>
        /// Whether the line starts with the mark, which is taken off the line.
        /// </summary>
        protected static bool Marked(ref string line, char mark = '*')
        {
            bool marked = line.Length > 0 && line[0] == mark;
            if (marked)
            {
                line = line.Substring(1);
            }
            return marked;
        }
    }
}
