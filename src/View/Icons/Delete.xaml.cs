/*
 * A delete icon control that exposes Color, MouseOverColor, Command and CommandParameter as
 * dependency properties so that markup can style and bind it. The code-behind only registers these
 * properties and wraps them; it never reads them itself.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Converter4Video.View.Icons
{
  public partial class Delete : UserControl
  {
    public Delete()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Every property here defaults to null, so anything bound to the property gets null until the
    /// icon's user sets a value.
    /// </summary>
    public static readonly DependencyProperty ColorProperty = DependencyProperty.Register( "Color", typeof( Brush ), typeof( Delete ), new UIPropertyMetadata( null ) );
    /// <summary>
    /// Browsable and Category("Common") make the property appear under the Common group in a
    /// designer's property grid.
    /// </summary>
    [Browsable( true )]
    [Category( "Common" )]
    public Brush Color
    {
      get
      {
        // WPF bindings and styles call the registered property directly, not these wrappers, so
        // any logic added to a getter or setter would be skipped.
        return ( Brush )GetValue( ColorProperty );
      }
      set
      {
        SetValue( ColorProperty, value );
      }
    }

    public static readonly DependencyProperty MouseOverColorProperty = DependencyProperty.Register( "MouseOverColor", typeof( Brush ), typeof( Delete ), new UIPropertyMetadata( null ) );
    [Browsable( true )]
    [Category( "Common" )]
    public Brush MouseOverColor
    {
      get
      {
        return ( Brush )GetValue( MouseOverColorProperty );
      }
      set
      {
        SetValue( MouseOverColorProperty, value );
      }
    }

    /// <summary>
    /// The command is only stored here; this code never calls Execute or CanExecute.
    /// </summary>
    public static readonly DependencyProperty CommandProperty = DependencyProperty.Register( "Command", typeof( ICommand ), typeof( Delete ), new UIPropertyMetadata( null ) );
    [Browsable( true )]
    [Category( "Common" )]
    public ICommand Command
    {
      get
      {
        return ( ICommand )GetValue( CommandProperty );
      }
      set
      {
        SetValue( CommandProperty, value );
      }
    }

    /// <summary>
    /// The parameter is typed as Object so that any value can be passed along with Command.
    /// </summary>
    public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register( "CommandParameter", typeof( Object ), typeof( Delete ), new UIPropertyMetadata( null ) );
    [Browsable( true )]
    [Category( "Common" )]
    public object CommandParameter
    {
      get
      {
        return GetValue( CommandParameterProperty );
      }
      set
      {
        SetValue( CommandParameterProperty, value );
      }
    }
  }
}
