/*
 * Code-behind for a view control that only loads its markup.
 */
using System.Windows.Controls;

namespace Converter4Video.View.Views
{
    public partial class ExpertConfigView : UserControl
    {
        public ExpertConfigView()
        {
            InitializeComponent();
        }
    }
}
