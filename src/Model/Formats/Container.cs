/*
 * Models an output container by name, file ending and the video and audio codecs it accepts, with
 * eleven predefined containers. The containers hold references to the shared VideoCodec and
 * AudioCodec instances. Reading those fields runs the codec classes' static initializers first, so
 * the array entries are set when a container is built. Equality compares Name, Ending and both
 * codec arrays element by element, and each element is compared with the codecs' own value
 * equality.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Converter4Video.Model.Formats
{
    public class Container : IEquatable<Container>
    {

        /// <summary>
        /// The codec fields are reached through Formats. because inside this class the names
        /// VideoCodec and AudioCodec would first find the array properties, not the types.
        /// </summary>
        public static readonly Container AVI = new Container("AVI", ".avi",
            new VideoCodec[] {
                Formats.VideoCodec.H264, Formats.VideoCodec.XVID, Formats.VideoCodec.MPEG4
            }, new AudioCodec[] {
                Formats.AudioCodec.MP3, Formats.AudioCodec.AC3
            }
         );
        public static readonly Container MP4 = new Container("MP4", ".mp4",
            new VideoCodec[] {
                Formats.VideoCodec.H264, Formats.VideoCodec.H265, Formats.VideoCodec.MPEG4
            }, new AudioCodec[] {
                Formats.AudioCodec.MP2, Formats.AudioCodec.MP3, Formats.AudioCodec.AAC, Formats.AudioCodec.AC3
            }
            );
        public static readonly Container WMV = new Container("WMV", ".wmv",
            new VideoCodec[] {
                Formats.VideoCodec.MPEG4
            }, new AudioCodec[] {
                Formats.AudioCodec.WMA
            }
            );
        public static readonly Container MPEG = new Container("MPEG", ".mpg",
            new VideoCodec[] {
                Formats.VideoCodec.MPEG1, Formats.VideoCodec.MPEG2, Formats.VideoCodec.MPEG4
            }, new AudioCodec[] {
                Formats.AudioCodec.MP2, Formats.AudioCodec.MP3
            }
            );
        /// <summary>
        /// MKV accepts the most audio codecs, eight, which is every AudioCodec defined in
        /// AudioCodec.
        /// </summary>
        public static readonly Container MKV = new Container("MKV", ".mkv",
            new VideoCodec[] {
                Formats.VideoCodec.H264, Formats.VideoCodec.H265, Formats.VideoCodec.VP9
            }, new AudioCodec[] {
                Formats.AudioCodec.MP3, Formats.AudioCodec.AAC, Formats.AudioCodec.AC3, Formats.AudioCodec.FLAC, Formats.AudioCodec.VORBIS, Formats.AudioCodec.MP2, Formats.AudioCodec.WMA, Formats.AudioCodec.OPUS
            });

        public static readonly Container FLV = new Container("FLV", ".flv",
            new VideoCodec[] {
                Formats.VideoCodec.H264, Formats.VideoCodec.MPEG4
            }, new AudioCodec[] {
                Formats.AudioCodec.MP3, Formats.AudioCodec.AAC
            });

        public static readonly Container VOB = new Container("VOB", ".vob",
            new VideoCodec[] {
                Formats.VideoCodec.MPEG2
            }, new AudioCodec[] {
                Formats.AudioCodec.MP2, Formats.AudioCodec.AC3
            });

        public static readonly Container WEBM = new Container("WEBM", ".webm",
            new VideoCodec[] {
                Formats.VideoCodec.VP8, Formats.VideoCodec.VP9
            }, new AudioCodec[] {
                Formats.AudioCodec.VORBIS, Formats.AudioCodec.OPUS
            });

        public static readonly Container OGG = new Container("OGG", ".ogv",
            new VideoCodec[] {
                Formats.VideoCodec.THEORA
            }, new AudioCodec[] {
                Formats.AudioCodec.VORBIS, Formats.AudioCodec.OPUS
            });

        public static readonly Container MOV = new Container("MOV", ".mov",
            new VideoCodec[] {
                Formats.VideoCodec.H264, Formats.VideoCodec.MPEG4, Formats.VideoCodec.XVID
            }, new AudioCodec[] {
                Formats.AudioCodec.AAC, Formats.AudioCodec.AC3, Formats.AudioCodec.MP3
            });

        public static readonly Container M2TS = new Container("M2TS", ".m2ts",
            new VideoCodec[] {
                Formats.VideoCodec.H264, Formats.VideoCodec.MPEG4
            }, new AudioCodec[] {
                Formats.AudioCodec.AC3
            });

        /// <summary>
        /// MP4 comes first here, unlike the declaration order. The private setter stops other
        /// classes from replacing the array, but its elements can still be changed.
        /// </summary>
        public static Container[] ALL_OPTIONS { get; private set; } = new Container[]
        {
            MP4, AVI, WMV, MPEG, MKV, FLV, VOB, WEBM, OGG, MOV, M2TS,
        };

        public string Name { get; set; }
        public string Ending { get; set; }
        /// <summary>
        /// Lower-cases Name, so MP4 gives "mp4". For OGG it gives "ogg" while Ending is ".ogv", so
        /// Extension and Ending are not interchangeable.
        /// </summary>
        public string Extension { get
            {
                return this.Name.ToLower();
            }
        }
        public VideoCodec[] VideoCodec { get; set; }
        public AudioCodec[] AudioCodec { get; set; }

        /// <summary>
        /// The parameters are name, ending, video codecs and audio codecs, in that order, and none
        /// of them is checked for null.
        /// </summary>
        public Container(string name, string ending, VideoCodec[] vc, AudioCodec[] ac)
        {
            this.Name = name;
            this.VideoCodec = vc;
            this.AudioCodec = ac;
            this.Ending = ending;
        }

        public Container()
        {
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as Container);
        }

        /// <summary>
        /// Order inside the arrays counts. A container listing the same codecs in a different order
        /// is not equal.
        /// </summary>
        public bool Equals(Container other)
        {
            // The codec arrays are compared by their codecs, so a container read back from JSON
            // equals the static instance.
            return other != null &&
                   this.Name.Equals(other.Name) &&
                   this.Ending.Equals(other.Ending) &&
                   StructuralComparisons.StructuralEqualityComparer.Equals(this.VideoCodec, other.VideoCodec) &&
                   StructuralComparisons.StructuralEqualityComparer.Equals(this.AudioCodec, other.AudioCodec);
        }

        public override int GetHashCode()
        {
            var hashCode = -1084953387;
            hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.Name);
            hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.Ending);
            // Hashes each array by its elements, using each codec's GetHashCode, so the hash stays
            // consistent with the element-wise Equals.
            hashCode = (hashCode * -1521134295) + StructuralComparisons.StructuralEqualityComparer.GetHashCode(this.VideoCodec);
            hashCode = (hashCode * -1521134295) + StructuralComparisons.StructuralEqualityComparer.GetHashCode(this.AudioCodec);
            return hashCode;
        }

        public static bool operator ==(Container left, Container right)
        {
            // Two nulls are equal and one null is unequal; otherwise the comparer calls
            // Equals(Container).
            return EqualityComparer<Container>.Default.Equals(left, right);
        }

        public static bool operator !=(Container left, Container right)
        {
            return !(left == right);
        }
    }
}
