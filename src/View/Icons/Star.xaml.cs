using System.Windows.Controls;

namespace Converter4Video.View.Icons
{
  /// <summary>
  /// Interaction logic for Star.xaml
  /// </summary>
  public partial class Star : UserControl
  {
    /// <summary>
    /// A purely visual icon whose shape lives in XAML; it has no properties.
    /// </summary>
    public Star()
    {
      InitializeComponent();
    }
  }
}
