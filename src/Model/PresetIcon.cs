/*
 * Eight icon choices for a preset, from Film (value 0) to Custom.
 */
namespace Converter4Video.Model
{
    public enum PresetIcon
    {
        Film,
        DVD,
        Iphone,
        Android,
        Windows,
        Website,
        TV,
        Custom
    }
}
