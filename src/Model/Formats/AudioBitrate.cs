/*
 * Models an audio bitrate in kbit/s, with twelve shared instances where a rate of 0 means
 * automatic. Equality compares values, not references. An instance filled in through the
 * parameterless constructor and the Rate setter therefore equals the predefined one with the same
 * rate, and == goes through that value equality.
 */
using System;
using System.Collections.Generic;

namespace Converter4Video.Model.Formats
{
    public class AudioBitrate : IEquatable<AudioBitrate>
    {
        public static readonly AudioBitrate AUTO = new AudioBitrate(0);
        public static readonly AudioBitrate AB_32 = new AudioBitrate(32);
        public static readonly AudioBitrate AB_96 = new AudioBitrate(96);
        public static readonly AudioBitrate AB_128 = new AudioBitrate(128);
        public static readonly AudioBitrate AB_192 = new AudioBitrate(192);
        public static readonly AudioBitrate AB_256 = new AudioBitrate(256);
        public static readonly AudioBitrate AB_320 = new AudioBitrate(320);
        public static readonly AudioBitrate AB_384 = new AudioBitrate(384);
        public static readonly AudioBitrate AB_448 = new AudioBitrate(448);
        public static readonly AudioBitrate AB_640 = new AudioBitrate(640);
        public static readonly AudioBitrate AB_755 = new AudioBitrate(755);
        public static readonly AudioBitrate AB_1509 = new AudioBitrate(1509);

        /// <summary>
        /// Lists AUTO first, then the rates in ascending order. The setter is public, so any caller
        /// can replace the whole array.
        /// </summary>
        public static AudioBitrate[] ALL_OPTIONS { get; set; } = new AudioBitrate[]
        {
           AUTO, AB_32, AB_96, AB_128, AB_192, AB_256, AB_320, AB_384, AB_448, AB_640, AB_755, AB_1509
        };
        /// <summary>
        /// Computed from Rate and never stored. A rate of 128 gives "128 " followed by
        /// ModelNameHelper.KBIT_PER_SECOND, and 0 gives ModelNameHelper.AUTO.
        /// </summary>
        public string Name
        {
            get
            {
                if (this.Rate != 0)
                {
                    return this.Rate.ToString() + " " + ModelNameHelper.KBIT_PER_SECOND;
                } else
                {
                    return ModelNameHelper.AUTO;
                }
            }
        }
        public int Rate { get; set; }

        public AudioBitrate(int rate)
        {
            this.Rate = rate;
        }

        public AudioBitrate()
        {
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as AudioBitrate);
        }

        public bool Equals(AudioBitrate other)
        {
            // Name is computed from Rate, so two instances are equal exactly when their Rate
            // values match.
            return other != null &&
                   this.Name.Equals(other.Name) &&
                   this.Rate.Equals(other.Rate);
        }

        public override int GetHashCode()
        {
            // Combines the Name and Rate hashes by multiplying and adding, and overflow wraps in
            // C#'s default unchecked context. Instances that Equals treats as equal get equal
            // hashes.
            var hashCode = 1322340989;
            hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.Name);
            hashCode = (hashCode * -1521134295) + this.Rate.GetHashCode();
            return hashCode;
        }

        public static bool operator ==(AudioBitrate left, AudioBitrate right)
        {
            // The default comparer treats two nulls as equal and one null as unequal; otherwise it
            // calls Equals(AudioBitrate).
            return EqualityComparer<AudioBitrate>.Default.Equals(left, right);
        }

        public static bool operator !=(AudioBitrate left, AudioBitrate right)
        {
            return !(left == right);
        }
    }
}
