using System;
using System.Windows;
using System.Windows.Input;

namespace Converter4Video.ViewModel.Commands
{
  public class ToggleApplicationSizeCommand : ICommand
  {
    /// <summary>
    /// Sets the application state to normal if it is maximized, otherwise to maximized
    /// </summary>
    /// <param name="parameter"></param>
    public void Execute( object parameter )
    {
      // Only Maximized maps to Normal, so a minimized window is restored straight to Maximized.
      Application.Current.MainWindow.WindowState = Application.Current.MainWindow.WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
      // Raised even though CanExecute never changes, so bound controls are re-queried the same way
      // as the minimize command.
      if(CanExecuteChanged != null)
        CanExecuteChanged( this, EventArgs.Empty );
    }

    /// <summary>
    /// Is always possible
    /// </summary>
    /// <param name="parameter"></param>
    /// <returns></returns>
    public bool CanExecute( object parameter )
    {
      return true;
    }

    public event EventHandler CanExecuteChanged;
  }
}
