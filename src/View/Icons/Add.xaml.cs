/*
 * Code-behind for an icon control that exposes a Color brush property, so users of the control can
 * set or bind the icon's fill.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Converter4Video.View.Icons
{
    public partial class Add : UserControl
    {
        /// <summary>
        /// Registered with a null default, so the icon has no brush until Color is set or bound.
        /// </summary>
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register("Color", typeof(Brush), typeof(Add), new UIPropertyMetadata(null));

        public Add()
        {
            InitializeComponent();
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Common")]
        public Brush Color { get { return (Brush)GetValue(ColorProperty); } set { SetValue(ColorProperty, value); } }
    }
}
