/*
 * An icon control with no properties of its own; the constructor only loads the XAML content.
 */
using System.Windows.Controls;
using System.Windows;

namespace Converter4Video.View.Icons
{
    /// <summary>
    /// Interaktionslogik für HeartFull.xaml
    /// </summary>
    public partial class HeartFull : UserControl
    {

        public HeartFull()
        {
            InitializeComponent();
        }
    }
}
