using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Designer.Controls.EntityView
{
    /// <summary>
    /// View of a window: a frame with a title bar above its client area.
    /// </summary>
    public class Window : UserControl, ITextStyled
    {
        private readonly TextBlock title = new TextBlock { Margin = new Thickness(4, 2, 4, 2) };
        private readonly Border client = new Border();

        public Window()
        {
            Border bar = new Border { Background = Brushes.LightGray, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(0, 0, 0, 1), Child = title };
            DockPanel.SetDock(bar, Dock.Top);
            DockPanel frame = new DockPanel();
            frame.Children.Add(bar);
            frame.Children.Add(client);
            Content = new Border { BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Child = frame };
        }

        public string Text
        {
            get { return title.Text; }
            set { title.Text = value; }
        }

        public Brush ForegroundBrush
        {
            get { return BrushValue.Get(title, TextBlock.ForegroundProperty); }
            set { BrushValue.Set(title, TextBlock.ForegroundProperty, value); }
        }

        public Brush BackgroundBrush
        {
            get { return client.Background; }
            set { client.Background = value; }
        }
    }
}
