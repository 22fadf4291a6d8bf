/*
 * Tracks the program's conversion phase across three states. Each On... method logs the new state,
 * stores it in CurrentState and then raises StateChanged with that same state. The previous state
 * is never checked, so any transition is allowed, and a repeated call raises the event again.
 */
using System;

namespace Converter4Video.ViewModel.ViewModels
{
    public class SystemStateMachine
    {
        /// <summary>
        /// Current State of the Program. 
        /// </summary>
        public enum State
        {
            PRECONVERSION,
            ISCONVERTING,
            POSTCONVERSION
        }

        public event EventHandler<StateEventArgs> StateChanged;
        public class StateEventArgs
        {
            public State CurrentState { get; private set; }
            public StateEventArgs(State state) => CurrentState = state;
        }

        /// <summary>
        /// The public setter lets callers change the state without logging or raising StateChanged.
        /// </summary>
        public State CurrentState { get; set; }

        public void OnStartConversion()
        {
            AbDefault.AbstractApplication.Log.Debug("CurrentState = " + State.ISCONVERTING.ToString());
            CurrentState = State.ISCONVERTING;
            // The null-conditional invoke skips the event when no handler is subscribed; handlers
            // see CurrentState already updated.
            StateChanged?.Invoke(this, new StateEventArgs(State.ISCONVERTING));
        }

        public void OnStopConversion()
        {
            AbDefault.AbstractApplication.Log.Debug("CurrentState = " + State.POSTCONVERSION.ToString());
            CurrentState = State.POSTCONVERSION;
            StateChanged?.Invoke(this, new StateEventArgs(State.POSTCONVERSION));
        }

        public void OnPreConversion()
        {
            AbDefault.AbstractApplication.Log.Debug("CurrentState = " + State.PRECONVERSION.ToString());
            CurrentState = State.PRECONVERSION;
            StateChanged?.Invoke(this, new StateEventArgs(State.PRECONVERSION));
        }
    }
}
