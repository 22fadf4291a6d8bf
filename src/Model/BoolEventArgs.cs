/*
 * Carries a single boolean value as the payload of an event notification.
 */
namespace Converter4Video.Model
{
    public class BoolEventArgs
    {
        public bool Value { get; set; }

        public BoolEventArgs(bool value)
        {
            Value = value;
        }
    }
}
