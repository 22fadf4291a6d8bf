using System.Windows.Controls;

namespace Converter4Video.View.Views
{
    public partial class PresetView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the preset list binds to PresetViewViewModel.
        /// </summary>
        public PresetView()
        {
            InitializeComponent();
        }
    }
}
