// Stands in for the Catel MVVM framework (Catel.MVVM.Command), which no package registry here serves.
namespace Catel.MVVM
{
    using System;
    using System.Windows.Input;

    /// <summary>
    /// A command that runs an action, when the optional can-execute check allows it.
    /// </summary>
    public class Command : ICommand
    {
        private readonly Action execute;

        private readonly Func<bool> canExecute;

        public Command(Action execute, Func<bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// Never raised: nothing here changes what the can-execute check answers.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute();
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                execute();
            }
        }
    }
}
