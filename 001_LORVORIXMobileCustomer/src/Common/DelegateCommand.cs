using System;
using System.Windows.Input;

namespace LORVORIX.MobileCustomer.Common
{
    /// <summary>
    /// The command the view models bind their buttons to: runs the given action with the command
    /// parameter, and can always run.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> _execute;

        public DelegateCommand(Action<object> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _execute(parameter);
    }
}
