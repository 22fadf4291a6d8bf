/*
 * Tracks which stage of conversion the application is in: before, during or after. A new instance
 * starts at PRECONVERSION, the enum's zero value.
 */
namespace Converter4Video.Model
{
    class SystemState
    {
        public enum State
        {
            PRECONVERSION,
            ISCONVERTING,
            POSTCONVERSION
        }

        public State CurrentState;

        public SystemState()
        {

        }

    }
}
