// Stands in for the Catel MVVM framework (Catel.Services.IPleaseWaitService and PleaseWaitService), which no package registry here serves.
namespace Catel.Services
{
    using System.Windows.Input;

    public interface IPleaseWaitService
    {
        void Show(string status);

        void Hide();
    }

    /// <summary>
    /// Shows the wait cursor over the application until hidden.
    /// </summary>
    public class PleaseWaitService : IPleaseWaitService
    {
        public void Show(string status)
        {
            Mouse.OverrideCursor = Cursors.Wait;
        }

        public void Hide()
        {
            Mouse.OverrideCursor = null;
        }
    }
}
