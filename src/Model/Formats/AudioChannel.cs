/*
 * Defines the audio channel layouts a preset can request, each as a display name plus a channel
 * count, along with shared instances and an option list. Value equality and the matching == and !=
 * operators make any two instances with the same name and count compare equal, not only the shared
 * objects.
 */
using System;
using System.Collections.Generic;

namespace Converter4Video.Model.Formats
{
    public class AudioChannel : IEquatable<AudioChannel>
    {
        public static readonly AudioChannel AUTO = new AudioChannel(ModelNameHelper.AUTO, 0);
        public static readonly AudioChannel Mono = new AudioChannel(ModelNameHelper.MONO, 1);
        public static readonly AudioChannel Stereo = new AudioChannel(ModelNameHelper.STEREO, 2);
        public static readonly AudioChannel DolbyDigital = new AudioChannel(ModelNameHelper.DOLBY_DIGITAL, 6);
        public static readonly AudioChannel DolbySurround = new AudioChannel(ModelNameHelper.DOLBY_SURROUND, 8);
        /// <summary>
        /// The option list holds four entries and leaves out the 7.1 instance. Its public setter
        /// lets other code replace the list.
        /// </summary>
        public static AudioChannel[] ALL_OPTIONS { get; set; } = new[] { AUTO, Mono, Stereo, DolbyDigital };

        public string Name { get; set; }
        public int Channels { get; set; }

        public AudioChannel(string name, int channels)
        {
            Name = name;
            Channels = channels;
        }

        /// <summary>
        /// Leaves Name null and Channels at 0 until the properties are set.
        /// </summary>
        public AudioChannel()
        {

        }

        public override bool Equals(object obj)
        {
            return Equals(obj as AudioChannel);
        }

        /// <summary>
        /// Two instances are equal when both the name and the channel count match. Null is never
        /// equal to an instance.
        /// </summary>
        public bool Equals(AudioChannel other)
        {
            return other != null &&
                   Name.Equals(other.Name) &&
                   Channels.Equals(other.Channels);
        }

        /// <summary>
        /// The hash combines the same two fields that Equals compares, so equal instances hash
        /// alike. The default string comparer hashes a null Name without throwing.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = -379453813;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Name);
            hashCode = hashCode * -1521134295 + Channels.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// The default comparer checks for null on either side before calling Equals, so two nulls
        /// are equal and null never equals an instance.
        /// </summary>
        public static bool operator ==(AudioChannel left, AudioChannel right)
        {
            return EqualityComparer<AudioChannel>.Default.Equals(left, right);
        }

        public static bool operator !=(AudioChannel left, AudioChannel right)
        {
            return !(left == right);
        }
    }


}
