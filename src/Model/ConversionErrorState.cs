/*
 * Classifies a conversion error as Unknown (the default, value 0), Failure or Cancelled.
 */
namespace Converter4Video.Model
{
    public enum ConversionErrorState
    {
        Unknown, Failure, Cancelled
    }
}
