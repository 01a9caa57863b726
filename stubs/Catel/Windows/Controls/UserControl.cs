// Stands in for the Catel MVVM framework (Catel.Windows.Controls.UserControl), which no package registry here serves.
namespace Catel.Windows.Controls
{
    using System;

    using Catel.IoC;
    using Catel.MVVM;

    /// <summary>
    /// A control whose DataContext is its view model: the one given, a view model of its
    /// convention type that it inherits, or else one made through the service locator by naming
    /// convention when it is loaded. A view model it made closes with its window.
    /// </summary>
    public class UserControl : System.Windows.Controls.UserControl
    {
        public UserControl()
            : this(null)
        {
        }

        public UserControl(IViewModel viewModel)
        {
            if (viewModel != null)
            {
                ViewModel = viewModel;
                DataContext = viewModel;
            }

            Loaded += OnLoaded;
        }

        public IViewModel ViewModel { get; private set; }

        private void OnLoaded(object sender, EventArgs e)
        {
            if (ViewModel == null)
            {
                var viewModelType = ViewLogic.FindViewModelType(GetType());
                if (viewModelType == null)
                {
                    return;
                }

                if (viewModelType.IsInstanceOfType(DataContext))
                {
                    ViewModel = (IViewModel)DataContext;
                }
                else
                {
                    var viewModel = (IViewModel)ServiceLocator.Default.CreateInstance(viewModelType);
                    ViewModel = viewModel;
                    DataContext = viewModel;
                    var window = System.Windows.Window.GetWindow(this);
                    if (window != null)
                    {
                        window.Closed += (s, args) => viewModel.CloseViewModelAsync(null);
                    }
                }
            }

            var viewModelBase = ViewModel as ViewModelBase;
            if (viewModelBase != null)
            {
                viewModelBase.InitializeViewModelAsync();
            }
        }
    }
}
