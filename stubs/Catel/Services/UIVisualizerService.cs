// Stands in for the Catel MVVM framework (Catel.Services.IUIVisualizerService and UIVisualizerService), which no package registry here serves.
namespace Catel.Services
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;

    using Catel.MVVM;
    using Catel.Windows;

    public interface IUIVisualizerService
    {
        bool? ShowDialog(IViewModel viewModel);

        Task<bool?> ShowDialogAsync(IViewModel viewModel, EventHandler<UICompletedEventArgs> completedProc = null);
    }

    /// <summary>
    /// The view model and dialog result of a closed dialog.
    /// </summary>
    public class UICompletedEventArgs : EventArgs
    {
        public UICompletedEventArgs(IViewModel dataContext, bool? result)
        {
            DataContext = dataContext;
            Result = result;
        }

        public IViewModel DataContext { get; private set; }

        public bool? Result { get; private set; }
    }

    /// <summary>
    /// Shows the view of a view model as a dialog: Views.XView (or Views.X) for ViewModels.XViewModel,
    /// found in the view model's assembly and made with the view model.
    /// </summary>
    public class UIVisualizerService : IUIVisualizerService
    {
        public bool? ShowDialog(IViewModel viewModel)
        {
            var viewType = ViewLogic.FindViewType(viewModel.GetType());
            if (viewType == null)
            {
                throw new InvalidOperationException("No view found for " + viewModel.GetType().FullName + ".");
            }

            var view = (System.Windows.Window)Activator.CreateInstance(viewType, viewModel);
            var owner = Application.Current == null ? null : Application.Current.Windows.OfType<System.Windows.Window>().FirstOrDefault(w => w.IsActive);
            if (owner != null && owner != view)
            {
                view.Owner = owner;
            }

            return view.ShowDialog();
        }

        /// <summary>
        /// Shows the dialog once the dispatcher is free, so the caller goes on at once; the task
        /// ends with the dialog, after the handler has run.
        /// </summary>
        public Task<bool?> ShowDialogAsync(IViewModel viewModel, EventHandler<UICompletedEventArgs> completedProc = null)
        {
            return Application.Current.Dispatcher.InvokeAsync(() =>
            {
                var result = ShowDialog(viewModel);
                completedProc?.Invoke(this, new UICompletedEventArgs(viewModel, result));
                return result;
            }).Task;
        }
    }
}
