// Stand-in for the maker's AbDefault library, which no registry serves: brings the main window
// back to normal and activates it.
using System;
using System.Windows;
using System.Windows.Input;

namespace AbDefault.ViewModel.Commands
{
    public class ShowApplicationCommand : ICommand
    {
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            Application.Current.MainWindow.WindowState = WindowState.Normal;
            Application.Current.MainWindow.Activate();
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
