/*
 * Models an audio codec by display name, encoder name and the channel layouts it supports, with
 * eight predefined instances. The full constructor is private, so code outside the class can
 * create codecs only through the parameterless constructor and the setters. Equals, GetHashCode
 * and == all use the three properties, and the channel arrays are compared element by element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Converter4Video.Model.Formats
{
    public class AudioCodec : IEquatable<AudioCodec>
    {
        /// <summary>
        /// Channel lists differ per codec: MP3 and MP2 allow only Mono and Stereo, AAC, WMA and
        /// FLAC add DolbyDigital, and AC3, Vorbis and Opus also add DolbySurround.
        /// </summary>
        public static readonly AudioCodec MP3 = new AudioCodec("MP3", "libmp3lame", new AudioChannel[]
        {
            AudioChannel.Mono, AudioChannel.Stereo
        });
        public static readonly AudioCodec MP2 = new AudioCodec("MP2", "libtwolame", new AudioChannel[]
        {
            AudioChannel.Mono, AudioChannel.Stereo
        });
        public static readonly AudioCodec AAC = new AudioCodec("AAC", "aac", new AudioChannel[]
        {
            AudioChannel.Mono, AudioChannel.Stereo, AudioChannel.DolbyDigital
        });
        public static readonly AudioCodec AC3 = new AudioCodec("AC3", "ac3", new AudioChannel[]
        {
            AudioChannel.Mono, AudioChannel.Stereo, AudioChannel.DolbyDigital, AudioChannel.DolbySurround
        });
        public static readonly AudioCodec VORBIS = new AudioCodec("Vorbis", "libvorbis", new AudioChannel[]
        {
            AudioChannel.Mono, AudioChannel.Stereo, AudioChannel.DolbyDigital, AudioChannel.DolbySurround
        });
        public static readonly AudioCodec OPUS = new AudioCodec("Opus", "libopus", new AudioChannel[]
        {
            AudioChannel.Mono, AudioChannel.Stereo, AudioChannel.DolbyDigital, AudioChannel.DolbySurround
        });
        public static readonly AudioCodec WMA = new AudioCodec("WMA", "wmav2", new AudioChannel[]
        {
            AudioChannel.Mono, AudioChannel.Stereo, AudioChannel.DolbyDigital
        });
        public static readonly AudioCodec FLAC = new AudioCodec("FLAC", "flac", new AudioChannel[]
        {
            AudioChannel.Mono, AudioChannel.Stereo, AudioChannel.DolbyDigital
        });
        public string Codec { get; set; }
        public string Encoder { get; set; }
        public AudioChannel[] Channels { get; set; }
        private AudioCodec(string codec, string encoder, AudioChannel[] channels)
        {
            this.Codec = codec;
            this.Encoder = encoder;
            this.Channels = channels;
        }

        public AudioCodec()
        {
        }

        /// <summary>
        /// Joins Codec and Encoder with a space; MP3, for example, gives "MP3 libmp3lame".
        /// </summary>
        public override string ToString()
        {
            return this.Codec + " " + this.Encoder;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as AudioCodec);
        }

        /// <summary>
        /// The element-wise comparison needs the same length and the same order. A codec listing
        /// Stereo before Mono is therefore not equal to MP3.
        /// </summary>
        public bool Equals(AudioCodec other)
        {
            // Channels is compared by its channels, so a codec read back from JSON equals the
            // static instance.
            return other != null &&
                   this.Codec.Equals(other.Codec) &&
                   this.Encoder.Equals(other.Encoder) &&
                   StructuralComparisons.StructuralEqualityComparer.Equals(this.Channels, other.Channels);
        }

        public override int GetHashCode()
        {
            var hashCode = -1764372767;
            hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.Codec);
            hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.Encoder);
            // Hashes the channel array by its elements to match the element-wise Equals, so equal
            // codecs get equal hashes.
            hashCode = (hashCode * -1521134295) + StructuralComparisons.StructuralEqualityComparer.GetHashCode(this.Channels);
            return hashCode;
        }

        public static bool operator ==(AudioCodec left, AudioCodec right)
        {
            // Two nulls are equal and one null is unequal; otherwise the comparer calls
            // Equals(AudioCodec).
            return EqualityComparer<AudioCodec>.Default.Equals(left, right);
        }

        public static bool operator !=(AudioCodec left, AudioCodec right)
        {
            return !(left == right);
        }
    }
}
