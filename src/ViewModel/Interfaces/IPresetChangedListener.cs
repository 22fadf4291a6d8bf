/*
 * Contract with one callback, OnPresetChanged, which receives the Preset that changed.
 */
using Converter4Video.Model;

namespace Converter4Video.ViewModel.Interfaces
{
    public interface IPresetChangedListener
    {
        void OnPresetChanged(Preset preset);
    }

}
