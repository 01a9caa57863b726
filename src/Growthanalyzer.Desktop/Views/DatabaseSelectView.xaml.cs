/*
 * Code-behind for a Catel DataWindow in custom mode bound to a DatabaseSelectViewModel; its one
 * handler calls WPF's DragMove so pressing the left mouse button on the window lets the user drag
 * it.
 */
using System.Windows.Input;
using Catel.Windows;
using Growthanalyzer.Desktop.ViewModels;
using DataWindow = Catel.Windows.DataWindow;

namespace Growthanalyzer.Desktop.Views
{
    /// <summary>
    /// Interaction logic for DatabaseSelectView.xaml
    /// </summary>
    public partial class DatabaseSelectView : DataWindow
    {
        public DatabaseSelectView() : this(null)
        { }

        public DatabaseSelectView(DatabaseSelectViewModel viewModel) : base(viewModel, DataWindowMode.Custom)
        {
            InitializeComponent();
        }

        private void WindowMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
    }
}
