/*
 * Combines several bound Visibility values into one Visibility for a multi-binding. The Option
 * passed as the converter parameter chooses the rule: the "All" options need every input to match
 * a state, and the "One" options need at least one input to match. When any input is still unset,
 * a separate path handles it so that the values are never cast. With an empty input array, the All
 * rules yield Visible and the One rules yield Collapsed, because Any finds nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Converter4Video.View.Converters
{
  [ValueConversion( typeof( Visibility[] ), typeof( Visibility ) )]
  public class MultiVisibilityConverter : IMultiValueConverter
  {
    /// <summary>
    /// Recherche si les valeurs en entrées sont "Visible" ou pas, c'est a dire Colapsed ou Hidden.
    /// si c'est le cas retourne visible sinon collapsed
    /// </summary>
    /// <param name="values"></param>
    /// <param name="targetType"></param>
    /// <param name="parameter"></param>
    /// <param name="culture"></param>
    /// <returns></returns>
    public object Convert( object[] values, Type targetType, object parameter, CultureInfo culture )
    {
      // The design-mode check runs only once a main window exists. When the check succeeds, or
      // when it throws, the converter shows the element by returning Visible.
      if( System.Windows.Application.Current.MainWindow != null )
      {
        // here our design-time check returns expected results
        try
        {
          if (DesignerProperties.GetIsInDesignMode(Application.Current.MainWindow))
            return Visibility.Visible;
        }
        catch( Exception )
        {
          return Visibility.Visible;
		}

      }

      // The parameter must be a boxed Option. A null parameter or a parameter of another type
      // makes this unboxing cast throw.
      Option option = ( Option )parameter;
      // An unset binding source makes an "All" rule unanswerable, so those rules collapse the
      // element. This branch also keeps the Cast below from throwing on UnsetValue.
      if( System.Linq.Enumerable.Any( values, x => x == DependencyProperty.UnsetValue ) )
      {
        switch( option )
        {
          case Option.VisibleWhenAllVisible:
          case Option.VisibleWhenAllCollapsed:
          case Option.VisibleWhenAllHidden:
          return Visibility.Collapsed;
          case Option.VisibleWhenOneVisible:
          // Object Equals skips the UnsetValue entries, so the "One" rules still judge the inputs
          // that did resolve.
          return System.Linq.Enumerable.Any( values, ( visibility ) => Equals( visibility, Visibility.Visible ) ) ? Visibility.Visible : Visibility.Collapsed;
          case Option.VisibleWhenOneCollapsed:
          return System.Linq.Enumerable.Any( values, ( visibility ) => Equals( visibility, Visibility.Collapsed ) ) ? Visibility.Visible : Visibility.Collapsed;
          case Option.VisibleWhenOneHidden:
          return System.Linq.Enumerable.Any( values, ( visibility ) => Equals( visibility, Visibility.Hidden ) ) ? Visibility.Visible : Visibility.Collapsed;
          default:
          // On this path, an Option value outside the six cases throws, whereas the other path
          // falls back to a default rule.
          throw new ArgumentOutOfRangeException();
        }
      }
      else
      {
        // Every input must be a Visibility; a null or any other type makes the enumeration throw.
        IEnumerable<Visibility> valeurs = values.Cast<Visibility>();
        switch( option )
        {
          case Option.VisibleWhenAllVisible:
          // For example, the inputs {Visible, Collapsed} contain a non-Visible value, so the
          // result is Collapsed; with the same inputs, VisibleWhenOneCollapsed returns Visible.
          return System.Linq.Enumerable.Any( valeurs, ( visibility ) => visibility != Visibility.Visible ) ? Visibility.Collapsed : Visibility.Visible;
          case Option.VisibleWhenOneVisible:
          return System.Linq.Enumerable.Any( valeurs, ( visibility ) => visibility == Visibility.Visible ) ? Visibility.Visible : Visibility.Collapsed;
          case Option.VisibleWhenAllCollapsed:
          return System.Linq.Enumerable.Any( valeurs, ( visibility ) => visibility != Visibility.Collapsed ) ? Visibility.Collapsed : Visibility.Visible;
          case Option.VisibleWhenOneCollapsed:
          return System.Linq.Enumerable.Any( valeurs, ( visibility ) => visibility == Visibility.Collapsed ) ? Visibility.Visible : Visibility.Collapsed;
          case Option.VisibleWhenAllHidden:
          return System.Linq.Enumerable.Any( valeurs, ( visibility ) => visibility != Visibility.Hidden ) ? Visibility.Collapsed : Visibility.Visible;
          case Option.VisibleWhenOneHidden:
          return System.Linq.Enumerable.Any( valeurs, ( visibility ) => visibility == Visibility.Hidden ) ? Visibility.Visible : Visibility.Collapsed;
          default:
          // An unknown Option behaves like VisibleWhenAllVisible.
          return System.Linq.Enumerable.Any( valeurs, ( visibility ) => visibility != Visibility.Visible ) ? Visibility.Collapsed : Visibility.Visible;
        }
      }
    }

    public object[] ConvertBack( object value, Type[] targetTypes, object parameter, CultureInfo culture )
    {
      // Binding back from the combined value to the inputs is not supported.
      throw new NotImplementedException();
    }
  }
}
