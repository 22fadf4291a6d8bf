using System;
using System.Windows.Input;

namespace Converter4Video.ViewModel.Commands
{
    /// <summary>
    /// A command that hands its parameter to a view model's method. Free of WPF, so the view
    /// models that use it run in the tests.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;

        public RelayCommand(Action<object> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
