using AbCommons.ViewModels;
using Converter4Video.Ffmpeg.ffmpeg3;
using Converter4Video.ViewModel.Commands;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Converter4Video.ViewModel.ViewModels
{
    /// <summary>
    /// The videos dropped on the list.
    /// </summary>
    public class VideoListViewModel : BaseViewModel
    {
        #region Properties
        public ObservableCollection<VideoViewModel> Videos { get; } = new ObservableCollection<VideoViewModel>();
        #endregion

        #region Commands
        public ICommand RemoveVideoCommand { get; }
        #endregion

        #region Constructor
        public VideoListViewModel()
        {
            RemoveVideoCommand = new RelayCommand(p => Videos.Remove((VideoViewModel)p));
        }
        #endregion

        #region Methods
        /// <summary>
        /// Lists each file with its details; a file that can't be read is listed as Failed.
        /// </summary>
        public void AddFiles(string[] files)
        {
            if (files == null)
            {
                return;
            }
            foreach (string file in files)
            {
                Videos.Add(new VideoViewModel(MyFfprobe.GetVideo(file)));
            }
        }
        #endregion
    }
}
