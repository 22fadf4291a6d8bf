/*
 * Wraps a list of presets in one object. The parameterless constructor starts with an empty list.
 * The other constructor stores the given list reference as it is.
 */
using System.Collections.Generic;

namespace Converter4Video.Model
{
    public class PresetCollectionDTO
    {
        public List<Preset> Presets { get; set; } = new List<Preset>();

        public PresetCollectionDTO()
        {

        }

        public PresetCollectionDTO(List<Preset> presets)
        {
            Presets = presets;
        }
    }
}
