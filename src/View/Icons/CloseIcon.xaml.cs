/*
 * Code-behind for a close icon control that stores two brushes, a command and a command parameter
 * as dependency properties. The class itself only keeps these values and does not invoke the
 * command.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Converter4Video.View.Icons
{
    public partial class CloseIcon : UserControl
    {
        /// <summary>
        /// Each of the four properties below is registered with a null default, so nothing is drawn
        /// or bound until a value is set.
        /// </summary>
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register("Color", typeof(Brush), typeof(CloseIcon), new UIPropertyMetadata(null));
        public static readonly DependencyProperty MouseOverColorProperty = DependencyProperty.Register("MouseOverColor", typeof(Brush), typeof(CloseIcon), new UIPropertyMetadata(null));
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(CloseIcon), new UIPropertyMetadata(null));
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(CloseIcon), new UIPropertyMetadata(null));

        public CloseIcon()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Browsable and Category make each wrapper appear in the designer's property grid under
        /// the Common group.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Common")]
        public Brush Color { get { return (Brush)GetValue(ColorProperty); } set { SetValue(ColorProperty, value); } }

        /// <summary>
        /// Kept as a separate brush from Color; this class only stores the value.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Common")]
        public Brush MouseOverColor { get { return (Brush)GetValue(MouseOverColorProperty); } set { SetValue(MouseOverColorProperty, value); } }

        /// <summary>
        /// Stored as an ICommand so it can be bound from a view model.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Common")]
        public ICommand Command { get { return (ICommand)GetValue(CommandProperty); } set { SetValue(CommandProperty, value); } }

        /// <summary>
        /// Typed as object, so any value can be passed along with Command.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Common")]
        public object CommandParameter { get { return GetValue(CommandParameterProperty); } set { SetValue(CommandParameterProperty, value); } }
    }
}
