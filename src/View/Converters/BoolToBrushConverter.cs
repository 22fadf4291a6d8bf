using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using AbDefault;

namespace Converter4Video.View.Converters
{
  /// <summary>
  /// Despite the attribute, this is a multi-binding converter that takes three inputs, not a single
  /// bool.
  /// </summary>
  [ValueConversion( typeof( bool ), typeof( Brush ) )]
  public class BoolToBrushConverter : IMultiValueConverter
  {
    /// <summary>
    /// uses a bool value to sets a brush for the designated value; you can use "INVERSE" as parameter to invert the value
    /// </summary>
    /// <param name="values">0 = bool value, 1 = brush for true, 2 = brush for false</param>
    /// <param name="targetType"></param>
    /// <param name="parameter"></param>
    /// <param name="culture"></param>
    /// <returns></returns>
    public object Convert( object[] values, Type targetType, object parameter, CultureInfo culture )
    {
      try
      {
        if( DesignerProperties.GetIsInDesignMode( new DependencyObject() ) )
        {
          return Brushes.Black;
        }
      }
      catch
      {
        return Brushes.Black;
      }

      // A null in any slot gives Black, including a missing brush.
      if( values == null || values.Length == 0 || values.Any( x => x == null ) )
        return Brushes.Black;

      // Three values are expected. Fewer, or a non-bool first value, ends in the catch, which logs
      // the error and returns Black.
      try
      {
        bool value = ( bool )values[ 0 ];
        Brush positive = values[ 1 ] as Brush;
        Brush negative = values[ 2 ] as Brush;

        // The comparison is with the exact, case-sensitive string "INVERSE".
        if( parameter != null && parameter.Equals( "INVERSE" ) )
          value = !value;

        return value ? positive : negative;
      }
      catch( Exception ex )
      {
        AbstractApplication.Log.Error( "Converter error", ex );
        return Brushes.Black;
      }
    }

    public object[] ConvertBack( object value, Type[] targetTypes, object parameter, CultureInfo culture )
    {
      throw new NotImplementedException();
    }
  }
}
