/*
 * Hosts a PropertiesEditor in EditorHost and puts itself alone in a given grid. Both buttons
 * finish through the editor's CloseAction, and the secondary button reverts changes first.
 * SetViewModel must run before any click, because viewModel starts null.
 */
using System.Windows;
using System.Windows.Controls;
namespace Designer.Controls.Properties
{
    public sealed partial class PropertyMainFormView : UserControl
    {
        private PropertiesEditor viewModel;
        public PropertyMainFormView()
        {
            this.InitializeComponent();
        }
        public PropertiesEditor GetViewModel()
        {
            return this.viewModel;
        }
        public void SetViewModel(PropertiesEditor viewModel)
        {
            this.viewModel = viewModel;
        }
        /// <summary>
        /// Shows the frame, holding its panel, as the only child of the grid.
        /// </summary>
        public void ShowIn(Grid grid)
        {
            // The content is set at show time, so the grid displays whichever editor was last
            // passed to SetViewModel.
            this.EditorHost.Content = this.viewModel;
            grid.Children.Clear();
            grid.Children.Add(this);
        }
        private void OnPrimaryButtonClick(object sender, RoutedEventArgs e)
        {
            this.viewModel.CloseAction.Invoke();
        }
        private void OnSecondaryButtonClick(object sender, RoutedEventArgs e)
        {
            // The revert happens before CloseAction, so the edits are undone before the close
            // runs.
            this.viewModel.RevertChanges();
            this.viewModel.CloseAction.Invoke();
        }
    }
}
