using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Converter4Video.Model;

namespace Converter4Video.View.Converters
{
  /// <summary>
  /// Converts FileInfoState to Visibility
  /// </summary>
  [ValueConversion( typeof( FileInfoState ), typeof( Visibility ) )]
  public class StateToVisibilityConverter : IValueConverter
  {
    /// <summary>
    /// Converts FileInfoState to Visibility
    /// </summary>
    /// <param name="value"></param>
    /// <param name="targetType"></param>
    /// <param name="parameter">is "true" inverts the result because the error should be result in an visible element</param>
    /// <param name="culture"></param>
    /// <returns></returns>
    public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
    {
      // Visible is returned for design mode, a null value, a failed cast, and any state not listed
      // below.
      Visibility result = Visibility.Visible; //default
      bool inverse = false;

      try
      {
        // A fresh DependencyObject is used here, so the check doesn't depend on any window
        // existing.
        if( DesignerProperties.GetIsInDesignMode( new DependencyObject() ) )
        {
          return result;
        }
      }
      catch
      {
        return result;
      }

      if( value == null )
        return result;

      // The parameter must be a string or null, because this cast sits outside the try. Only the
      // exact, case-sensitive "true" inverts.
      if( parameter != null && ( ( string )parameter ).Equals( "true" ) )
        inverse = !inverse;

      try
      {
        // Without inversion, only Success is visible. With "true", only Success is collapsed.
        switch( ( FileInfoState )value )
        {
          case FileInfoState.Unknown:
          return ( inverse ) ? Visibility.Visible : Visibility.Collapsed;
          case FileInfoState.Failed:
          return ( inverse ) ? Visibility.Visible : Visibility.Collapsed;
          case FileInfoState.Success:
          return ( inverse ) ? Visibility.Collapsed : Visibility.Visible;
        }
      }
      catch
      {
        return result;
      }
      return result;
    }

    /// <summary>
    /// not used
    /// </summary>
    /// <param name="value">Ignored</param>
    /// <param name="targetType">Ignored</param>
    /// <param name="parameter">Ignored</param>
    /// <param name="culture">Ignored</param>
    /// <returns>Not implemented</returns>
    public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
    {
      throw new NotImplementedException();
    }
  }
}
