using System;
using System.Collections.Generic;
using System.Globalization;

namespace Converter4Video.Model.Formats
{
    /// <summary>
    /// A frame rate passed to ffmpeg as -r; a rate of 0 is the automatic setting.
    /// </summary>
    public class Framerate : IEquatable<Framerate>
    {
        public static readonly Framerate AUTO = new Framerate(0);
        public static readonly Framerate FP24 = new Framerate(24);
        public static readonly Framerate FP25 = new Framerate(25);
        public static readonly Framerate FP29_97 = new Framerate(29.97);
        public static readonly Framerate FP30 = new Framerate(30);
        public static readonly Framerate FP50 = new Framerate(50);
        public static readonly Framerate FP60 = new Framerate(60);

        /// <summary>
        /// The order here is the display order, with AUTO first.
        /// </summary>
        public static Framerate[] ALL_OPTIONS { get; private set; } = new[] { AUTO, FP24, FP25, FP29_97, FP30, FP50, FP60 };

        public string Name
        {
            get
            {
                if (Rate != 0)
                {
                    return Rate.ToString(CultureInfo.CurrentCulture) + " " + ModelNameHelper.FRAMES_PER_SECOND;
                }
                return ModelNameHelper.AUTO;
            }
        }

        public double Rate { get; set; }

        public Framerate(double rate)
        {
            Rate = rate;
        }

        /// <summary>
        /// Parameterless constructor for JSON deserialization.
        /// </summary>
        public Framerate()
        {

        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Framerate);
        }

        /// <summary>
        /// Value equality on Rate lets instances loaded from JSON match the static options.
        /// </summary>
        public bool Equals(Framerate other)
        {
            return other != null && Rate.Equals(other.Rate);
        }

        public override int GetHashCode()
        {
            return Rate.GetHashCode();
        }

        public static bool operator ==(Framerate left, Framerate right)
        {
            return EqualityComparer<Framerate>.Default.Equals(left, right);
        }

        public static bool operator !=(Framerate left, Framerate right)
        {
            return !(left == right);
        }
    }
}
