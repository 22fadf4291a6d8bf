/*
 * Holds the expert, preset and summary view models and tracks which configuration view is shown.
 * The expert and preset view models raise navigation events, which switch SelectedNavigationView.
 * GetSelectedPreset then reads its result from whichever view is current. Switching to the expert
 * view with no preset picked resets the expert fields to defaults.
 */
using AbCommons.ViewModels;
using Converter4Video.Model;
using Converter4Video.Model.Formats;
using System.Linq;
using static Converter4Video.Model.Navigation;
using Preset = Converter4Video.Model.Preset;

namespace Converter4Video.ViewModel.ViewModels
{
    public class ConfigViewModel : BaseViewModel
    {
        #region Members
        public ExpertConfigViewModel ExpertConfigViewModel { get; private set; }
        public PresetViewViewModel PresetViewModel { get; private set; }
        public SummaryViewModel SummaryViewModel { get; private set; }
        #endregion

        #region Properties
        public string SelectedNavigationView
        {
            get { return _selectedNavigationView; }
            set { this.SetProperty(ref _selectedNavigationView, value); }
        }
        /// <summary>
        /// Starts on "PresetView", so GetSelectedPreset reads the preset list until an "Expert"
        /// navigation arrives.
        /// </summary>
        private string _selectedNavigationView = "PresetView";
        #endregion

        #region Constructor
        public ConfigViewModel(ExpertConfigViewModel expertConfigViewModel,
            PresetViewViewModel presetViewModel, SummaryViewModel summaryViewModel)
        {
            this.ExpertConfigViewModel = expertConfigViewModel;
            // Only the expert and preset view models are subscribed; the summary view model is
            // stored but never wired to navigation.
            this.ExpertConfigViewModel.OnNavigate += OnNavigateEvent;

            this.PresetViewModel = presetViewModel;
            this.PresetViewModel.OnNavigate += OnNavigateEvent;

            this.SummaryViewModel = summaryViewModel;
        }
        #endregion

        #region Methods
        public Preset GetSelectedPreset()
        {
            // Compares against the exact string set by OnNavigateEvent; any other value, such as
            // "ExpertConfigView", falls through to the expert branch.
            if(SelectedNavigationView == "PresetView")
                return PresetViewModel.SelectedPreset?.Preset; //Selected Preset from PresetView, null while none is picked
            // A new Preset is built on each call from the expert view model's current selections.
            return new Model.Preset(ExpertConfigViewModel); //Selected Preset from ExpertView
        }

        private void OnNavigateEvent(object sender, NavigationEventArgs e)
        {
            // Targets other than "Presets" and "Expert" are ignored and leave the current view
            // unchanged.
            switch (e.Target)
            {
                case "Presets":
                    SelectedNavigationView = "PresetView";
                    break;
                case "Expert":
                    SelectedNavigationView = "ExpertConfigView";
                    // Runs after the view switch, so the expert fields are prefilled once the
                    // expert view is current.
                    PreFillExpertConfig();
                    break;
            }
        }

        private void PreFillExpertConfig()
        {
            // With a preset selected, the expert fields keep their existing values; with none,
            // they reset to the first container option and AUTO for every other setting.
            if (PresetViewModel.SelectedPreset == null)
            {
                // Requires ContainerOptions to hold at least one entry.
                ExpertConfigViewModel.SelectedContainer = ExpertConfigViewModel.ContainerOptions[0];
                ExpertConfigViewModel.SelectedResolution = Resolution.AUTO;
                ExpertConfigViewModel.SelectedVideoBitrate = VideoBitrate.AUTO;
                ExpertConfigViewModel.SelectedFramerate = Framerate.AUTO;
                ExpertConfigViewModel.SelectedAudioBitrate = AudioBitrate.AUTO;
            }
        }
        #endregion
    }
}
