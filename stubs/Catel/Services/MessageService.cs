// Stands in for the Catel MVVM framework (Catel.Services.IMessageService, MessageService, MessageButton, MessageImage), which no package registry here serves.
namespace Catel.Services
{
    using System.Threading.Tasks;
    using System.Windows;

    /// <summary>
    /// The buttons of a message (values as in <see cref="MessageBoxButton"/>).
    /// </summary>
    public enum MessageButton
    {
        OK = 0,
        OKCancel = 1
    }

    /// <summary>
    /// The icon of a message (values as in <see cref="MessageBoxImage"/>).
    /// </summary>
    public enum MessageImage
    {
        None = 0,
        Error = 16,
        Exclamation = 48,
        Warning = 48,
        Asterisk = 64,
        Information = 64
    }

    public interface IMessageService
    {
        Task ShowAsync(string message, string caption = "", MessageButton button = MessageButton.OK, MessageImage icon = MessageImage.None);
    }

    /// <summary>
    /// Shows the message in a message box; the returned task is done once the box is closed.
    /// </summary>
    public class MessageService : IMessageService
    {
        public Task ShowAsync(string message, string caption = "", MessageButton button = MessageButton.OK, MessageImage icon = MessageImage.None)
        {
            MessageBox.Show(message, caption, (MessageBoxButton)button, (MessageBoxImage)icon);
            return Task.CompletedTask;
        }
    }
}
