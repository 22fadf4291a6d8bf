/*
 * A Yes/No/close dialog body in which every button handler first stores its outcome in Result and
 * then raises OnDialogClose. A listener should read Result inside its OnDialogClose handler.
 * Before any click, Result keeps its default value.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Converter4Video.View.Controls
{
  /// <summary>
  /// Interaktionslogik für YesNoDialog.xaml
  /// </summary>
  public partial class YesNoDialog : UserControl
  {  
    public event EventHandler OnDialogClose;

    /// <summary>
    /// yes or no
    /// </summary>
    public System.Windows.Forms.DialogResult Result { get; private set; } 


    /// <summary>
    /// contructor
    /// </summary>
    public YesNoDialog()
    {
      InitializeComponent();
    }

    private void CloseButtonClick( object sender, RoutedEventArgs e )
    {
      // The close button reports Cancel rather than No, so a listener can tell dismissing the
      // dialog apart from an explicit No.
      Result = System.Windows.Forms.DialogResult.Cancel;
      if( OnDialogClose != null )
        OnDialogClose( this, e );
    }

    private void YesButtonClick( object sender, RoutedEventArgs e )
    {
      Result = System.Windows.Forms.DialogResult.Yes;
      if (OnDialogClose != null)
        OnDialogClose(this, e);
    }

    private void NoButtonClick( object sender, RoutedEventArgs e )
    {
      Result = System.Windows.Forms.DialogResult.No;
      if( OnDialogClose != null )
        OnDialogClose( this, e );
    }
  }
}
