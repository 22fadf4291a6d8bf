/*
 * Names the two views the application switches between, Presets and Expert. Navigation requests
 * carry the target view's name in NavigationEventArgs.
 */
using System;

namespace Converter4Video.Model
{
    public class Navigation
    {
        public string[] Views { get; private set; } = new string[] { Nav_Presets, Nav_Expert };
        public const string Nav_Presets = "Presets";
        public const string Nav_Expert = "Expert";

        public class NavigationEventArgs : EventArgs
        {
            public NavigationEventArgs(string s)
            {
                Target = s;
            }

            public string Target { get; }
        }
    }
}
