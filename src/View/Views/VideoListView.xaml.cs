/*
 * Code-behind for the video list that handles file drag and drop. DragOver decides whether a drag
 * is accepted, and Drop hands the dropped paths to the VideoListViewModel held in DataContext.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Converter4Video.ViewModel.ViewModels;

namespace Converter4Video.View.Views
{
    public partial class VideoListView : UserControl
    {
        public VideoListView()
        {
            InitializeComponent();
        }

        private void List_OnDrop(object sender, DragEventArgs e)
        {
            // The cast throws if DataContext holds an object of another type.
            var viewModel = (VideoListViewModel)DataContext;
            // GetData returns null when the drag carries no file-drop data.
            var files = (string[])e.Data.GetData(DataFormats.FileDrop);
            viewModel.AddFiles(files);
        }

        private void List_OnDragOver(object sender, DragEventArgs e)
        {
            var files = (string[])e.Data.GetData(DataFormats.FileDrop);

            // Rejects a drag that holds no file paths.
            if (files == null || files.Length == 0)
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
                return;
            }

            // Check if one of the dragged files are missing extension indicating folder to abort the operation
            foreach (string file in files)
            {
                // Path.GetExtension returns an empty string for a path like C:\Videos, so a single
                // folder, or a file without an extension, rejects the whole drag.
                if (string.IsNullOrEmpty(Path.GetExtension(file)))
                {
                    e.Effects = DragDropEffects.None;
                    e.Handled = true;
                    return;
                }
            }

            // Link is the only effect offered for an accepted drag.
            e.Effects = DragDropEffects.Link;
            e.Handled = true;
        }
    }
}
