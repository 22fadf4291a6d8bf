/*
 * Code-behind for an icon control that only loads its markup.
 */
using System.Windows.Controls;

namespace Converter4Video.View.Icons
{
    public partial class Audio : UserControl
    {
        public Audio()
        {
            InitializeComponent();
        }
    }
}
