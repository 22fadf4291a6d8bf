using System;
using System.Windows;
using System.Windows.Input;

namespace Converter4Video.ViewModel.Commands
{
  public class CloseApplicationCommand : ICommand
  {
    /// <summary>
    /// Ends the program
    /// </summary>
    /// <param name="parameter"></param>
    public void Execute( object parameter )
    {
      Application.Current.Shutdown();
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

    public event EventHandler CanExecuteChanged { add { } remove { } }
  }
}
