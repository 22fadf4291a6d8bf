/*
 * An icon control exposing a Brush-valued Color dependency property, so the hosting view can
 * colour the icon through markup, styles or bindings.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace Converter4Video.View.Icons
{
    /// <summary>
    /// Interaktionslogik für Website.xaml
    /// </summary>
    public partial class Website : UserControl
    {

        /// <summary>
        /// The default is null; the attributes show it under Common in the designer's property
        /// grid.
        /// </summary>
        public static readonly DependencyProperty ColorProperty =
           DependencyProperty.Register("Color", typeof(Brush), typeof(Website), new UIPropertyMetadata(null));
        [System.ComponentModel.Browsable(true), System.ComponentModel.Category("Common")]
        public Brush Color
        {
            get { return (Brush)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        public Website()
        {
            InitializeComponent();
        }
    }
}
