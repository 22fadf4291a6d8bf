/*
 * Code-behind for a video list item that moves keyboard focus into the NameEditText box when
 * either handled element becomes visible.
 */
using System.Windows;
using System.Windows.Controls;

namespace Converter4Video.View.Views
{
    public partial class VideoListViewItem : UserControl
    {
        public VideoListViewItem()
        {
            InitializeComponent();
        }

        private void TextBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // NewValue is true only when the element has just become visible. Focusing the box and
            // selecting all its text lets typing replace the whole name.
            if ((bool)e.NewValue)
            {
                NameEditText.Focus();
                NameEditText.SelectAll();
            }
        }

        private void Error_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Same steps as the TextBox handler, so the name box also takes focus when the error
            // element appears.
            if((bool)e.NewValue)
            {
                NameEditText.Focus();
                NameEditText.SelectAll();
            }
        }
    }
}
