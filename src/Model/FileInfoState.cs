/*
 * Three states of file information: Unknown (the default, value 0), Failed or Success.
 */
namespace Converter4Video.Model
{
    public enum FileInfoState
    {
        Unknown,
        Failed,
        Success
    }
}
