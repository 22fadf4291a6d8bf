/*
 * Runs a storyboard on the inner canvas while the control is visible and removes it when hidden,
 * driven by the IsVisibleChanged handler attached in the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Converter4Video.View.Icons
{
    /// <summary>
    /// Interaktionslogik für BusyIndicator.xaml
    /// </summary>
    public partial class BusyIndicator : UserControl
    {
        private Storyboard _storyboard;
        public BusyIndicator()
        {
            InitializeComponent();

            IsVisibleChanged += OnVisibleChanged;
        }
        private void OnVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsVisible)
            {
                StartAnimation();
            }
            else
            {
                StopAnimation();
            }
        }

        private void StartAnimation()
        {
            _storyboard = (Storyboard)FindResource("canvasAnimation");
            // Beginning with isControllable true is what lets Remove stop it later; FindResource
            // throws if no "canvasAnimation" resource is found.
            _storyboard.Begin(canvas, true);
        }

        private void StopAnimation()
        {
            _storyboard.Remove(canvas);
        }
    }
}
