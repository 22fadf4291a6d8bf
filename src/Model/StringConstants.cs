/*
 * Holds two string constants: a log directory name and a log file name prefix.
 */
namespace Converter4Video.Model
{
    public static class StringConstants
    {
        public const string EncodingProcessLogDirectoryName = "conversions";
        public const string EncodingProcessLogFilePrefix = "conversion_log";

    }
}
