/*
 * Shows a message in a Catel view model for a yes/no dialog. Yes and No store their answer under
 * the "DeleteMessage" key in the application-wide Properties dictionary and then close the view
 * model, so the caller reads that key after closing. CloseTheWindow closes without writing the
 * key, so any earlier value stays.
 */
using Catel.MVVM;
using System.Threading.Tasks;
using System.Windows;

namespace Growthanalyzer.Desktop.ViewModels
{
    public class MessageViewModel : ViewModelBase
    {
        public MessageViewModel(string message)
        {
            this.Message = message;
            this.Yes = new Command(this.HandleYesCommand);
            this.No = new Command(this.HandleNoCommand);
        }

        #region Properties

        /// <summary>
        /// Registering Message with Catel lets SetValue raise change notifications for binding.
        /// </summary>
        public static readonly Catel.Data.PropertyData MessageProperty = RegisterProperty<MessageViewModel, string>(vm => vm.Message);

        public string Message
        {
            get { return this.GetValue<string>(MessageProperty); }
            set { this.SetValue(MessageProperty, value); }
        }

        public Command Yes { get; private set; }
        public Command No { get; private set; }
        /// <summary>
        /// Each read of this property builds a new Command.
        /// </summary>
        public Command CloseTheWindow => new Command(() => { this.CloseViewModelAsync(true); });

        private void HandleYesCommand()
        {
            // The answer is written before closing starts.
            Application.Current.Properties["DeleteMessage"] = "Yes";
            this.CloseViewModelAsync(true);
        }

        private void HandleNoCommand()
        {
            Application.Current.Properties["DeleteMessage"] = "No";
            this.CloseViewModelAsync(true);
        }
        #endregion

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
        }

        protected override async Task CloseAsync()
        {
            await base.CloseAsync();
        }
    }
}
