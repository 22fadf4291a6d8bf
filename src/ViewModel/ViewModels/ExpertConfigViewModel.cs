/*
 * Holds the option lists and the current choice for each expert setting. The codec lists come from
 * the chosen container, and the channel list comes from the chosen audio codec. Setting the
 * container therefore cascades to both codecs, and setting the audio codec cascades to the
 * channel. The preset view fills every choice through OnPresetChanged. Navigation goes out through
 * an event, and the naming of a favourite is signalled by a flag.
 */
using AbCommons.ViewModels;
using Converter4Video.Model.Formats;
using Converter4Video.ViewModel.Commands;
using Converter4Video.ViewModel.Interfaces;
using System;
using System.Linq;
using System.Windows.Input;
using static Converter4Video.Model.Navigation;
using Preset = Converter4Video.Model.Preset;

namespace Converter4Video.ViewModel.ViewModels
{
    /// <summary>
    /// The options and selections of the expert view's eight combo boxes.
    /// </summary>
    public class ExpertConfigViewModel : BaseViewModel, IPresetChangedListener
    {
        #region Events
        /// <summary>
        /// Raised only by NavigateCommand, always with Nav_Presets.
        /// </summary>
        public event EventHandler<NavigationEventArgs> OnNavigate;
        #endregion

        #region Options
        public Container[] ContainerOptions => Container.ALL_OPTIONS;
        public Resolution[] ResolutionOptions => Resolution.ALL_OPTIONS;
        public VideoBitrate[] VideoBitrateOptions => VideoBitrate.ALL_OPTIONS;
        public AudioBitrate[] AudioBitrateOptions => AudioBitrate.ALL_OPTIONS;
        public Framerate[] FramerateOptions => Framerate.ALL_OPTIONS;
        /// <summary>
        /// These three lists follow the current choices and are null while no container or no audio
        /// codec is chosen.
        /// </summary>
        public VideoCodec[] VideoCodecOptions => SelectedContainer?.VideoCodec;
        public AudioCodec[] AudioCodecOptions => SelectedContainer?.AudioCodec;
        public AudioChannel[] AudioChannelOptions => SelectedAudioCodec?.Channels;
        #endregion

        #region Selections
        /// <summary>
        /// A new container keeps the codecs that it holds and otherwise takes its first ones.
        /// </summary>
        public Container SelectedContainer
        {
            get { return _selectedContainer; }
            set
            {
                // The cascade below runs even when SetProperty sees no change, because its result
                // is not checked. The list notifications come before the codec corrections, so
                // bound combo boxes already hold the new lists.
                this.SetProperty(ref _selectedContainer, value);
                OnPropertyChanged(nameof(VideoCodecOptions));
                OnPropertyChanged(nameof(AudioCodecOptions));
                // For example, a container whose video codec list holds the current codec keeps
                // it, one whose list lacks it switches to its first codec, and a null container
                // clears the codec.
                SelectedVideoCodec = KeepOrFirst(VideoCodecOptions, SelectedVideoCodec);
                // Going through the property runs the audio codec setter, which in turn refreshes
                // the channel options and the channel.
                SelectedAudioCodec = KeepOrFirst(AudioCodecOptions, SelectedAudioCodec);
            }
        }
        private Container _selectedContainer;

        public VideoCodec SelectedVideoCodec
        {
            get { return _selectedVideoCodec; }
            set { this.SetProperty(ref _selectedVideoCodec, value); }
        }
        private VideoCodec _selectedVideoCodec;

        /// <summary>
        /// A new audio codec keeps the channel that it lists and otherwise takes its first one.
        /// </summary>
        public AudioCodec SelectedAudioCodec
        {
            get { return _selectedAudioCodec; }
            set
            {
                this.SetProperty(ref _selectedAudioCodec, value);
                OnPropertyChanged(nameof(AudioChannelOptions));
                // The channel follows the same rule against the new codec's channel list, and
                // becomes null when the codec is null.
                SelectedAudioChannel = KeepOrFirst(AudioChannelOptions, SelectedAudioChannel);
            }
        }
        private AudioCodec _selectedAudioCodec;

        public Resolution SelectedResolution
        {
            get { return _selectedResolution; }
            set { this.SetProperty(ref _selectedResolution, value); }
        }
        private Resolution _selectedResolution;

        public VideoBitrate SelectedVideoBitrate
        {
            get { return _selectedVideoBitrate; }
            set { this.SetProperty(ref _selectedVideoBitrate, value); }
        }
        private VideoBitrate _selectedVideoBitrate;

        public AudioBitrate SelectedAudioBitrate
        {
            get { return _selectedAudioBitrate; }
            set { this.SetProperty(ref _selectedAudioBitrate, value); }
        }
        private AudioBitrate _selectedAudioBitrate;

        public Framerate SelectedFramerate
        {
            get { return _selectedFramerate; }
            set { this.SetProperty(ref _selectedFramerate, value); }
        }
        private Framerate _selectedFramerate;

        public AudioChannel SelectedAudioChannel
        {
            get { return _selectedAudioChannel; }
            set { this.SetProperty(ref _selectedAudioChannel, value); }
        }
        private AudioChannel _selectedAudioChannel;

        /// <summary>
        /// True while the name dialog for a new favourite is open.
        /// </summary>
        public bool IsNamingFavourite
        {
            get { return _isNamingFavourite; }
            // Only NameFavouriteCommand sets this to true here; it is reset to false elsewhere.
            set { this.SetProperty(ref _isNamingFavourite, value); }
        }
        private bool _isNamingFavourite;
        #endregion

        #region Commands
        public ICommand NavigateCommand { get; }
        public ICommand NameFavouriteCommand { get; }
        #endregion

        #region Constructor
        public ExpertConfigViewModel()
        {
            // The command parameter is ignored.
            NavigateCommand = new RelayCommand(p => OnNavigate?.Invoke(this, new NavigationEventArgs(Nav_Presets)));
            NameFavouriteCommand = new RelayCommand(p => IsNamingFavourite = true);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Fills the eight selections; the container first, so its cascade can't undo the codecs.
        /// </summary>
        public void OnPresetChanged(Preset preset)
        {
            // A cleared selection, where the preset is null, leaves every current choice as it is.
            if (preset == null)
            {
                return;
            }
            SelectedContainer = preset.Container;
            // The preset's codecs are set as they are, without any check against the container's
            // lists.
            SelectedVideoCodec = preset.PreferedVideoCodec;
            // The audio codec has to come before the channel, because its setter would otherwise
            // replace the preset's channel through KeepOrFirst.
            SelectedAudioCodec = preset.PreferedAudioCodec;
            SelectedAudioChannel = preset.AudioChannel;
            // The last four settings have no cascade, so their order does not matter.
            SelectedResolution = preset.Resolution;
            SelectedVideoBitrate = preset.VideoBitrate;
            SelectedAudioBitrate = preset.AudioBitrate;
            SelectedFramerate = preset.Framerate;
        }

        /// <summary>
        /// options is null while a combo box has cleared the codec that would list them.
        /// </summary>
        private static T KeepOrFirst<T>(T[] options, T selected) where T : class
        {
            // Contains compares with Equals. For example, options [a, b] keep b and replace c with
            // a; an empty list gives null, and a null list gives null.
            return options != null && options.Contains(selected) ? selected : options?.FirstOrDefault();
        }
        #endregion
    }
}
