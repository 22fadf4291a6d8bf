/*
 * An icon control exposing two brushes (a normal one and one for mouse-over) plus a command and
 * its parameter as dependency properties, so a view can style it and attach an action through
 * bindings. All four start as null, and the constructor only loads the XAML-defined content.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;

namespace Converter4Video.View.Icons
{
    /// <summary>
    /// Interaktionslogik für Stop.xaml
    /// </summary>
    public partial class Stop : UserControl
    {
        /// <summary>
        /// Kept apart from Color so markup can switch brushes on hover; it is null by default, so
        /// no hover brush is present until one is set.
        /// </summary>
        public static readonly DependencyProperty MouseOverColorProperty =
           DependencyProperty.Register("MouseOverColor", typeof(Brush), typeof(Stop), new UIPropertyMetadata(null));
        [System.ComponentModel.Browsable(true), System.ComponentModel.Category("Common")]
        public Brush MouseOverColor
        {
            get { return (Brush)GetValue(MouseOverColorProperty); }
            set { SetValue(MouseOverColorProperty, value); }
        }

        public static readonly DependencyProperty ColorProperty =
            DependencyProperty.Register("Color", typeof(Brush), typeof(Stop), new UIPropertyMetadata(null));
        [System.ComponentModel.Browsable(true), System.ComponentModel.Category("Common")]
        public Brush Color
        {
            get { return (Brush)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        /// <summary>
        /// Typed as ICommand so a view-model command can be bound directly; the registration adds
        /// no property-changed callback.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = 
            DependencyProperty.Register("Command", typeof(ICommand), typeof(Stop), new UIPropertyMetadata(null));
        [System.ComponentModel.Browsable(true), System.ComponentModel.Category("Common")]
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
        /// <summary>
        /// Typed as object so any value, including null, can travel with the command.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(Stop), new UIPropertyMetadata(null));
        [System.ComponentModel.Browsable(true), System.ComponentModel.Category("Common")]
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }
        /// <summary>
        /// Only loads the XAML content; all four properties keep their null defaults until set.
        /// </summary>
        public Stop()
        {
            InitializeComponent();
        }
    }
}
