/*
 * A XAML-defined icon control with a Brush-valued Color dependency property, so its colour can be
 * set, styled or bound from markup.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace Converter4Video.View.Icons
{
    /// <summary>
    /// Interaktionslogik für DVD.xaml
    /// </summary>
    public partial class DVD : UserControl
    {

        /// <summary>
        /// The default is null; Browsable and Category put it under Common in the designer's
        /// property grid.
        /// </summary>
        public static readonly DependencyProperty ColorProperty =
           DependencyProperty.Register("Color", typeof(Brush), typeof(DVD), new UIPropertyMetadata(null));
        [System.ComponentModel.Browsable(true), System.ComponentModel.Category("Common")]
        public Brush Color
        {
            get { return (Brush)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        public DVD()
        {
            InitializeComponent();
        }
    }
}
