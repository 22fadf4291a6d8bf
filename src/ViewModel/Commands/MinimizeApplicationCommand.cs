using System;
using System.Windows;
using System.Windows.Input;

namespace Converter4Video.ViewModel.Commands
{
  public class MinimizeApplicationCommand : ICommand
  {
    /// <summary>
    /// Sets the application state to minimized
    /// </summary>
    /// <param name="parameter"></param>
    public void Execute( object parameter )
    {
      // A main window is required, since MainWindow is used without a null check.
      Application.Current.MainWindow.WindowState = WindowState.Minimized;
      // Raising this makes bound buttons re-query CanExecute and disable once the window is
      // minimized.
      if( CanExecuteChanged != null )
        CanExecuteChanged( this, EventArgs.Empty );
    }

    /// <summary>
    /// Is possible while the main window is not minimized
    /// </summary>
    /// <param name="parameter"></param>
    /// <returns></returns>
    public bool CanExecute( object parameter )
    {
      return Application.Current.MainWindow.WindowState != WindowState.Minimized;
    }

    public event EventHandler CanExecuteChanged;
  }
}
