using AbCommons.ViewModels;
using Converter4Video.Ffmpeg.ffmpeg3;
using Converter4Video.Helper;
using Converter4Video.Model;
using System;

namespace Converter4Video.ViewModel.ViewModels
{
    /// <summary>
    /// One listed video with its output name, progress and conversion errors.
    /// </summary>
    public class VideoViewModel : BaseViewModel
    {
        #region Properties
        public Video Video { get; }
        public Guid UID => Video.UID;
        public string FilePath => Video.FilePath;

        /// <summary>
        /// The output file's name. An empty name or one with characters that are invalid in file
        /// names shows the name error and is not taken.
        /// </summary>
        public string DisplayName
        {
            get { return Video.DisplayName; }
            set
            {
                NameError = string.IsNullOrWhiteSpace(value) || FileNameHelper.SanitizeStringForFileName(value) != value;
                if (!NameError)
                {
                    Video.DisplayName = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool NameError
        {
            get { return _nameError; }
            private set { this.SetProperty(ref _nameError, value); }
        }
        private bool _nameError;

        /// <summary>
        /// 0 to 100 over all presets of a run.
        /// </summary>
        public int Progress
        {
            get { return _progress; }
            set { this.SetProperty(ref _progress, value); }
        }
        private int _progress;

        public ConversionErrorState ConversionState
        {
            get { return _conversionState; }
            set { this.SetProperty(ref _conversionState, value); }
        }
        private ConversionErrorState _conversionState;

        /// <summary>
        /// The preset and the kind of the run's first error; null while there is none.
        /// </summary>
        public string ConversionError
        {
            get { return _conversionError; }
            set { this.SetProperty(ref _conversionError, value); }
        }
        private string _conversionError;
        #endregion

        #region Constructor
        public VideoViewModel(Video video)
        {
            Video = video;
        }
        #endregion

        #region Methods
        /// <summary>
        /// ffmpeg follows a refused setting with "Conversion failed!", so the first report stays.
        /// </summary>
        public void ReportConversionError(FfmpegLineTypes lineType, ConversionSettings settings)
        {
            if (ConversionError != null)
            {
                return;
            }
            string kind = "conversion failed";
            if (lineType == FfmpegLineTypes.LINE_HIGH)
            {
                kind = "settings too high or not supported";
            }
            else if (lineType == FfmpegLineTypes.LINE_OPENING_FILE)
            {
                kind = "missing file or directory";
            }
            ConversionError = $"{settings.Preset.PresetName}: {kind}";
            ConversionState = ConversionErrorState.Failure;
        }
        #endregion
    }
}
