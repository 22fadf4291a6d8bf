/*
 * Models a video codec by display name and encoder name, with twelve predefined instances. Equals,
 * GetHashCode and == all compare both strings by value. A copy built through the parameterless
 * constructor and the setters therefore equals the predefined instance with the same strings.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Converter4Video.Model.Formats
{
    public class VideoCodec : IEquatable<VideoCodec>
    {

        /// <summary>
        /// Container builds its lists of accepted video codecs from these shared fields.
        /// </summary>
        public static readonly VideoCodec H263 = new VideoCodec("H.263", "h263");
        public static readonly VideoCodec H264 = new VideoCodec("H.264", "libx264");
        public static readonly VideoCodec H265 = new VideoCodec("H.265", "libx265");
        public static readonly VideoCodec XVID = new VideoCodec("XVID", "libxvid");
        public static readonly VideoCodec MPEG4 = new VideoCodec("MPEG4", "msmpeg4");
        public static readonly VideoCodec MPEG2 = new VideoCodec("MPEG2", "mpeg2video");
        public static readonly VideoCodec MPEG1 = new VideoCodec("MPEG1", "mpeg1video");
        public static readonly VideoCodec FLV = new VideoCodec("FLV", "flv");
        public static readonly VideoCodec REALVIDEO10 = new VideoCodec("Real Video 10", "rv20");
        public static readonly VideoCodec THEORA = new VideoCodec("Theora", "libtheora");
        public static readonly VideoCodec VP8 = new VideoCodec("VP8", "libvpx");
        public static readonly VideoCodec VP9 = new VideoCodec("VP9", "libvpx-vp9");
        public string Codec { get; set; }
        public string Encoder { get; set; }
        public VideoCodec(string codec, string encoder)
        {
            this.Codec = codec;
            this.Encoder = encoder;
        }

        public VideoCodec()
        {
        }

        /// <summary>
        /// Joins Codec and Encoder with a space; H264, for example, gives "H.264 libx264".
        /// </summary>
        public override string ToString()
        {
            return this.Codec + " " + this.Encoder;
        }
        public override bool Equals(object obj)
        {
            return this.Equals(obj as VideoCodec);
        }

        public bool Equals(VideoCodec other)
        {
            // Both strings are compared ordinally and are case-sensitive, so a codec named "h.264"
            // with encoder libx264 does not equal H264.
            return other != null &&
                   this.Codec.Equals(other.Codec) &&
                   this.Encoder.Equals(other.Encoder);
        }

        public override int GetHashCode()
        {
            // Combines the Codec and Encoder hashes by multiplying and adding, so codecs equal
            // under Equals hash alike.
            var hashCode = -780171924;
            hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.Codec);
            hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.Encoder);
            return hashCode;
        }

        public static bool operator ==(VideoCodec left, VideoCodec right)
        {
            // Two nulls are equal and one null is unequal; otherwise the comparer calls
            // Equals(VideoCodec).
            return EqualityComparer<VideoCodec>.Default.Equals(left, right);
        }

        public static bool operator !=(VideoCodec left, VideoCodec right)
        {
            return !(left == right);
        }
    }
}
