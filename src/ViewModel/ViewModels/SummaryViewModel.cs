/*
 * Keeps the preset last handed over by the preset view, so the summary shows it; a cleared pick
 * sets it to null.
 */
using AbCommons.ViewModels;
using Converter4Video.Model;
using Converter4Video.ViewModel.Interfaces;

namespace Converter4Video.ViewModel.ViewModels
{
    /// <summary>
    /// Shows the chosen preset: its name and settings.
    /// </summary>
    public class SummaryViewModel : BaseViewModel, IPresetChangedListener
    {
        #region Properties
        public Preset Preset
        {
            get { return _preset; }
            // The setter is private, so only OnPresetChanged changes the shown preset.
            private set { this.SetProperty(ref _preset, value); }
        }
        private Preset _preset;
        #endregion

        #region Methods
        public void OnPresetChanged(Preset preset)
        {
            Preset = preset;
        }
        #endregion
    }
}
