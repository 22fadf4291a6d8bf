/*
 * An icon control whose code adds just a Brush-valued Color dependency property, so the icon's
 * colour can be set, styled or bound from XAML.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace Converter4Video.View.Icons
{
    /// <summary>
    /// Interaktionslogik für WindowsPhone.xaml
    /// </summary>
    public partial class WindowsPhone : UserControl
    {

        /// <summary>
        /// Registered with WindowsPhone as the owner and a null default; XAML and bindings call
        /// SetValue directly and skip the wrapper below.
        /// </summary>
        public static readonly DependencyProperty ColorProperty =
           DependencyProperty.Register("Color", typeof(Brush), typeof(WindowsPhone), new UIPropertyMetadata(null));
        [System.ComponentModel.Browsable(true), System.ComponentModel.Category("Common")]
        public Brush Color
        {
            get { return (Brush)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }


        public WindowsPhone()
        {
            InitializeComponent();
        }
    }
}
