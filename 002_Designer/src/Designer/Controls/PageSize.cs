using System.Globalization;
using System.Windows.Controls;
using System.Windows.Input;

namespace Designer.Controls
{
    /// <summary>
    /// The page width and height fields of the window. Bound to the loaded page's state and
    /// PageSizeController: Enter or leaving a field applies the typed size, the Up and Down keys
    /// step it by 10, and a size the controller applies is shown back. A size changed here goes to
    /// the page's undo stack, which marks the page modified.
    /// </summary>
    internal sealed class PageSize : StackPanel
    {
        private TextBox width = new TextBox();
        private TextBox height = new TextBox();
        private PageSizeController controller;
        private DocumentState state;

        public PageSize()
        {
            Orientation = Orientation.Horizontal;
            width.MinWidth = 50;
            height.MinWidth = 50;
            Children.Add(width);
            Children.Add(height);
            // The text box handles Up and Down itself before KeyDown, and keeps the logical focus
            // inside the toolbar when the keyboard focus leaves.
            width.PreviewKeyDown += (s, e) => OnKey(e, true);
            height.PreviewKeyDown += (s, e) => OnKey(e, false);
            width.LostKeyboardFocus += (s, e) => Apply(true);
            height.LostKeyboardFocus += (s, e) => Apply(false);
            IsEnabled = false;
        }

        public void Bind(DocumentState documentState, PageSizeController pageSizeController)
        {
            Unbind();
            state = documentState;
            controller = pageSizeController;
            controller.AddWidthChanged(ShowWidth);
            controller.AddHeightChanged(ShowHeight);
            ShowWidth(controller.GetWidth());
            ShowHeight(controller.GetHeight());
            IsEnabled = true;
        }

        public void Unbind()
        {
            if (controller != null)
            {
                controller.RemoveWidthChanged(ShowWidth);
                controller.RemoveHeightChanged(ShowHeight);
                controller = null;
            }
            IsEnabled = false;
        }

        private void ShowWidth(double value)
        {
            width.Text = value.ToString(CultureInfo.CurrentCulture);
        }

        private void ShowHeight(double value)
        {
            height.Text = value.ToString(CultureInfo.CurrentCulture);
        }

        private void OnKey(KeyEventArgs e, bool isWidth)
        {
            if (controller == null)
            {
                return;
            }
            if (e.Key == Key.Enter)
            {
                Apply(isWidth);
            }
            else if (e.Key == Key.Up)
            {
                Change(() => { if (isWidth) controller.IncreaseWidth(); else controller.IncreaseHeight(); });
            }
            else if (e.Key == Key.Down)
            {
                Change(() => { if (isWidth) controller.DecreaseWidth(); else controller.DecreaseHeight(); });
            }
            else
            {
                return;
            }
            e.Handled = true;
        }

        /// <summary>
        /// A size that does not parse or that the controller refuses puts the current size back.
        /// </summary>
        private void Apply(bool isWidth)
        {
            if (controller == null)
            {
                return;
            }
            double value;
            if (double.TryParse((isWidth ? width : height).Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                Change(() => { if (isWidth) controller.SetWidth(value); else controller.SetHeight(value); });
            }
            ShowWidth(controller.GetWidth());
            ShowHeight(controller.GetHeight());
        }

        /// <summary>
        /// Makes a change and, when it changed the size, pushes the size before it for undo.
        /// </summary>
        private void Change(System.Action change)
        {
            double oldWidth = controller.GetWidth(), oldHeight = controller.GetHeight();
            change();
            if (oldWidth != controller.GetWidth() || oldHeight != controller.GetHeight())
            {
                state.GetUndoStack().Push(new SizeChange(oldWidth, oldHeight));
            }
        }
    }
}
