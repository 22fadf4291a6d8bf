using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Converter4Video.View.Controls
{
  /// <summary>
  /// Interaktionslogik für NameDialogControl.xaml
  /// </summary>
  public partial class NameDialogControl : UserControl
  {
    public event EventHandler OnDialogClose;

    public NameDialogControl()
    {
      InitializeComponent();
      // Hooked once here, so the name box regains focus every time the dialog is shown again.
      IsVisibleChanged += NameDialogControl_IsVisibleChanged;
    }

    #region Dependency properties

    public static readonly DependencyProperty NameIsGivenProperty = DependencyProperty.Register("NameIsGiven", typeof( bool ), typeof( NameDialogControl ), new PropertyMetadata( false ) );

    public static readonly DependencyProperty FavoriteNameProperty = DependencyProperty.Register( "FavoriteName", typeof( string ), typeof( NameDialogControl ), new PropertyMetadata( "" ) );
    #endregion

    /// <summary>
    /// true if all neccessary data is set
    /// </summary>
    public bool NameIsGiven
    {
      get { return ( bool )GetValue( NameIsGivenProperty ); }
      set { SetValue( NameIsGivenProperty, value ); }
    }

    /// <summary>
    /// name entered in the dialog
    /// </summary>
    public string FavoriteName
    {
      get { return ( string )GetValue( FavoriteNameProperty ); }
      set { SetValue( FavoriteNameProperty, value ); }
    }

    /// <summary>
    /// OK or Cancel
    /// </summary>
    public System.Windows.Forms.DialogResult Result
    {
      get;
      private set;
    }

    /// <summary>
    /// Focusing right away can fail while the control is still being laid out. ContextIdle runs the
    /// call after layout and rendering.
    /// </summary>
    private void NameDialogControl_IsVisibleChanged( object sender, DependencyPropertyChangedEventArgs e )
    {
      if( ( bool )e.NewValue )
      {
        // first set focus after the Dispather has put the view back on the dispatcher
        Dispatcher.BeginInvoke( DispatcherPriority.ContextIdle, new Action( delegate{ NameBox.Focus(); } ) );
      }
    }

    /// <summary>
    /// Result is set before raising OnDialogClose so handlers can read it. When Enter triggers the
    /// save, e is null.
    /// </summary>
    private void SaveButtonClick( object sender, RoutedEventArgs e )
    {
      Result = System.Windows.Forms.DialogResult.OK;
      if( OnDialogClose != null )
        OnDialogClose( this, e );
    }

    private void CloseButtonClick( object sender, RoutedEventArgs e )
    {
      Result = System.Windows.Forms.DialogResult.Cancel;
      if( OnDialogClose != null )
        OnDialogClose( this, e );
    }

    private void NameBox_TextChanged( object sender, TextChangedEventArgs e )
    {
      // Whitespace-only text also counts as a given name.
      NameIsGiven = NameBox.Text.Length > 0;
      // KeyDown comes before a key's text, so a mouse click on Save would miss the last character.
      FavoriteName = NameBox.Text;
    }

    private void this_KeyDown( object sender, KeyEventArgs e )
    {
      // The text is copied before a possible save, so close handlers see the name that is current.
      FavoriteName = NameBox.Text;
      // Enter with an empty box does nothing; the dialog stays open.
      if( e.Key == Key.Return && NameIsGiven )
        SaveButtonClick( null, null );
    }
  }
}
