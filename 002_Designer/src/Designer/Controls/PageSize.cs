using System.Globalization;
using System.Windows.Controls;
using System.Windows.Input;

namespace Designer.Controls
{
    /// <summary>
    /// The page width and height fields of the window. Bound to the loaded page's
    /// PageSizeController: Enter or leaving a field applies the typed size, the Up and Down keys
    /// step it by 10, and a size the controller applies is shown back.
    /// </summary>
    internal sealed class PageSize : StackPanel
    {
        private TextBox width = new TextBox();
        private TextBox height = new TextBox();
        private PageSizeController controller;

        public PageSize()
        {
            Orientation = Orientation.Horizontal;
            width.MinWidth = 50;
            height.MinWidth = 50;
            Children.Add(width);
            Children.Add(height);
            width.KeyDown += (s, e) => OnKey(e, true);
            height.KeyDown += (s, e) => OnKey(e, false);
            width.LostFocus += (s, e) => Apply(true);
            height.LostFocus += (s, e) => Apply(false);
            IsEnabled = false;
        }

        public void Bind(PageSizeController pageSizeController)
        {
            Unbind();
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
                if (isWidth) controller.IncreaseWidth(); else controller.IncreaseHeight();
            }
            else if (e.Key == Key.Down)
            {
                if (isWidth) controller.DecreaseWidth(); else controller.DecreaseHeight();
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
                if (isWidth) controller.SetWidth(value); else controller.SetHeight(value);
            }
            ShowWidth(controller.GetWidth());
            ShowHeight(controller.GetHeight());
        }
    }
}
