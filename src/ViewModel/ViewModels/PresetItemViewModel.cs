using Converter4Video.Model;

namespace Converter4Video.ViewModel.ViewModels
{
    /// <summary>
    /// One entry of the preset view: a built-in preset or a favourite.
    /// </summary>
    public class PresetItemViewModel
    {
        public Preset Preset { get; }

        public PresetItemViewModel(Preset preset)
        {
            Preset = preset;
        }
    }
}
