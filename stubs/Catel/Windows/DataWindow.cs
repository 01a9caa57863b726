// Stands in for the Catel MVVM framework (Catel.Windows.DataWindow, DataWindowMode and Window), which no package registry here serves.
namespace Catel.Windows
{
    using System;
    using System.Windows.Input;

    using Catel.IoC;
    using Catel.MVVM;

    /// <summary>
    /// The buttons the window adds itself: with Custom, none (the XAML has its own).
    /// </summary>
    public enum DataWindowMode
    {
        Custom
    }

    /// <summary>
    /// A window whose DataContext is its view model: the one given, or else one made through the
    /// service locator by naming convention. When the view model closes the window closes (with
    /// its result as dialog result), and when the window closes the view model closes and the window
    /// lets go of it.
    /// </summary>
    public class DataWindow : System.Windows.Window
    {
        private bool isClosed;

        public DataWindow(IViewModel viewModel, DataWindowMode mode)
        {
            CanCloseUsingEscape = true;
            if (viewModel == null)
            {
                var viewModelType = ViewLogic.FindViewModelType(GetType());
                if (viewModelType != null)
                {
                    viewModel = (IViewModel)ServiceLocator.Default.CreateInstance(viewModelType);
                }
            }

            ViewModel = viewModel;
            DataContext = viewModel;
            var viewModelBase = viewModel as ViewModelBase;
            if (viewModelBase != null)
            {
                viewModelBase.ClosedWithResult += OnViewModelClosed;
                Loaded += (sender, e) => viewModelBase.InitializeViewModelAsync();
            }

            Closed += OnClosed;
            PreviewKeyDown += OnPreviewKeyDown;
        }

        public IViewModel ViewModel { get; private set; }

        /// <summary>
        /// Whether Escape closes the window (true unless set otherwise).
        /// </summary>
        public bool CanCloseUsingEscape { get; set; }

        private void OnViewModelClosed(object sender, bool? result)
        {
            if (isClosed)
            {
                return;
            }

            if (result != null)
            {
                try
                {
                    // Closes a window shown as a dialog; any other window throws here.
                    DialogResult = result;
                    return;
                }
                catch (InvalidOperationException)
                {
                }
            }

            Close();
        }

        private void OnClosed(object sender, EventArgs e)
        {
            isClosed = true;
            if (ViewModel != null && !ViewModel.IsClosed)
            {
                ViewModel.CloseViewModelAsync(null);
            }

            ViewModel = null;
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (CanCloseUsingEscape && e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }
    }

    /// <summary>
    /// A <see cref="DataWindow"/> without buttons of its own, its view model made by naming
    /// convention.
    /// </summary>
    public class Window : DataWindow
    {
        public Window()
            : base(null, DataWindowMode.Custom)
        {
        }
    }
}
