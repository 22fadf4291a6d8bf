/*
 * Builds the program's object graph: a file log, then two static settings, then the view models,
 * the state machine and the converter. Run collects the readable videos and the presets, and
 * refuses to start while a run is going or when either list is empty. Otherwise it resets each
 * video and moves the state machine to converting before the converter starts. The converter's
 * finish callback hands the end of the run back to the state machine. The commands route to Run,
 * to CancelAll and to the cancelling of a single video.
 */
using AbCommons.ViewModels;
using AbDefault;
using AbLog;
using AbLog.Commons.Interfaces;
using Converter4Video.Enums;
using Converter4Video.Ffmpeg.ffmpeg3;
using Converter4Video.Model;
using Converter4Video.Services;
using Converter4Video.ViewModel.Commands;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;

namespace Converter4Video.ViewModel.ViewModels
{
    /// <summary>
    /// The program's own start: creates the view models, the state machine and the converter and
    /// joins them.
    /// </summary>
    public class MainViewModel : BaseViewModel
    {
        #region Members
        private const string FavouritesFileName = "favourites.json";
        private readonly IAbLog _log;
        private readonly string _outputFolder;
        #endregion

        #region Properties
        public VideoListViewModel VideoListViewModel { get; }
        public ConfigViewModel ConfigViewModel { get; }
        public SystemStateMachine SystemStateMachine { get; }
        public VideoConverter VideoConverter { get; }
        public SystemStateMachine.State CurrentState => SystemStateMachine.CurrentState;
        #endregion

        #region Commands
        public ICommand RunCommand { get; }
        public ICommand CancelAllCommand { get; }
        public ICommand CancelVideoCommand { get; }
        #endregion

        #region Constructor
        /// <summary>
        /// dataFolder holds the favourites and the logs; outputFolder the converted videos.
        /// </summary>
        public MainViewModel(string dataFolder, string outputFolder)
        {
            // The log file is kept inside dataFolder.
            _log = new FileLog(Path.Combine(dataFolder, "Converter4Video.log"));
            AbstractApplication.Log = _log;
            // This setting is static and every MyFfmpeg run builds its log folder from it, so it
            // is set here before any conversion can start.
            MyFfmpeg.DataFolder = dataFolder;
            _outputFolder = outputFolder;

            VideoListViewModel = new VideoListViewModel();
            ExpertConfigViewModel expertConfigViewModel = new ExpertConfigViewModel();
            SummaryViewModel summaryViewModel = new SummaryViewModel();
            // The expert config and the summary are passed as the preset listeners, so each preset
            // pick reaches both, in that order.
            PresetViewViewModel presetViewModel = new PresetViewViewModel(
                new StorageEndpoint<PresetCollectionDTO>(_log, dataFolder, FavouritesFileName), expertConfigViewModel, summaryViewModel);
            ConfigViewModel = new ConfigViewModel(expertConfigViewModel, presetViewModel, summaryViewModel);

            SystemStateMachine = new SystemStateMachine();
            // CurrentState is derived from the machine, so it needs this notification each time
            // the machine changes state.
            SystemStateMachine.StateChanged += (sender, e) => OnPropertyChanged(nameof(CurrentState));

            // Once all videos have finished, the converter calls OnStopConversion on the state
            // machine.
            VideoConverter = new VideoConverter(_log)
            {
                OnVideoProgress = video => { },
                OnAllVideoFinish = (sender, e) => SystemStateMachine.OnStopConversion()
            };

            // The command parameter has to be a ConverterAction, or the cast throws.
            RunCommand = new RelayCommand(p => Run((ConverterAction)p));
            CancelAllCommand = new RelayCommand(p => CancelAll());
            // The parameter has to be a VideoViewModel; only the video with its UID is cancelled.
            CancelVideoCommand = new RelayCommand(p => VideoConverter.Cancel(((VideoViewModel)p).UID));
        }
        #endregion

        #region Methods
        /// <summary>
        /// Converts every video that was read, with the chosen preset or, for SampleFavourites,
        /// each favourite. Nothing starts while a run runs, or with no video or no preset.
        /// </summary>
        public void Run(ConverterAction action)
        {
            // Only videos that ffprobe read with success are converted.
            List<VideoViewModel> videos = VideoListViewModel.Videos.Where(v => v.Video.State == FileInfoState.Success).ToList();
            List<Preset> presets = new List<Preset>();
            if (action == ConverterAction.SampleFavourites)
            {
                // Favourites builds a new list on each get; with no favourites, the check below
                // stops the run.
                presets = ConfigViewModel.PresetViewModel.Favourites;
            }
            else if (ConfigViewModel.GetSelectedPreset() is Preset selected)
            {
                presets.Add(selected);
            }

            // The check comes after the lists are built, so a run with zero videos or zero presets
            // returns here without touching any state.
            if (CurrentState == SystemStateMachine.State.ISCONVERTING || videos.Count == 0 || presets.Count == 0)
            {
                return;
            }

            foreach (VideoViewModel video in videos)
            {
                // Each video's progress and error from an earlier run are cleared before the new
                // run starts.
                video.Progress = 0;
                video.ConversionState = ConversionErrorState.Unknown;
                video.ConversionError = null;
            }
            SystemStateMachine.OnStartConversion();
            // Each preset becomes one ConversionSettings with the output folder. The last argument
            // is true for every action except Convert.
            VideoConverter.Start(videos, presets.Select(p => new ConversionSettings(p, _outputFolder)).ToList(), action != ConverterAction.Convert);
        }

        public void CancelAll()
        {
            // Outside a run this does nothing.
            if (CurrentState == SystemStateMachine.State.ISCONVERTING)
            {
                VideoConverter.Cancel();
            }
        }
        #endregion
    }
}
