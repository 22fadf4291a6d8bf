/*
 * Holds the display labels shared by the format classes: the "Auto" label for automatic choices,
 * the channel layout names, and the kbit/s and fps unit suffixes.
 */
namespace Converter4Video.Model
{
    internal static class ModelNameHelper
    {
        public static readonly string AUTO = "Auto";
        public static readonly string MONO = "Mono";
        public static readonly string STEREO = "Stereo";
        public static readonly string DOLBY_DIGITAL = "Dolby Digital 5.1";
        public static readonly string DOLBY_SURROUND = "Dolby Surround 7.1";
        public static readonly string KBIT_PER_SECOND = "kbit/s";
        public static readonly string FRAMES_PER_SECOND = "fps";
    }
}
