/*
 * Defines the selectable target video bitrates. Each is a display name plus the value written
 * after ffmpeg's -b:v option, along with shared instances and an option list. For example, AB_2_5M
 * shows "2.5 Mbit/s" and writes "2500k". Value equality, used by the == and != operators, lets the
 * command builder's check against AUTO match any instance that has AUTO's name and its empty
 * value, not only the shared object.
 */
using System;
using System.Collections.Generic;

namespace Converter4Video.Model.Formats
{
    public class VideoBitrate : IEquatable<VideoBitrate>
    {
        /** Auto will not add the parameter which sets the desired video bitrate to ffmpeg */
        public static readonly VideoBitrate AUTO = new VideoBitrate(ModelNameHelper.AUTO, "");
        /// <summary>
        /// Kilobit names are built from the shared unit label, so AB_16 reads "16 kbit/s".
        /// </summary>
        public static readonly VideoBitrate AB_16 = new VideoBitrate($"16 {ModelNameHelper.KBIT_PER_SECOND}", "16k");
        public static readonly VideoBitrate AB_128 = new VideoBitrate($"128 {ModelNameHelper.KBIT_PER_SECOND}", "128k");
        public static readonly VideoBitrate AB_400 = new VideoBitrate($"400 {ModelNameHelper.KBIT_PER_SECOND}", "400k");
        public static readonly VideoBitrate AB_750 = new VideoBitrate($"750 {ModelNameHelper.KBIT_PER_SECOND}", "750k");
        /// <summary>
        /// From 1 Mbit/s upward the ffmpeg value stays in kilobits with a k suffix, so 1 Mbit/s is
        /// written as "1000k".
        /// </summary>
        public static readonly VideoBitrate AB_1M = new VideoBitrate("1 Mbit/s", "1000k");
        public static readonly VideoBitrate AB_2_5M = new VideoBitrate("2.5 Mbit/s", "2500k");
        public static readonly VideoBitrate AB_3_5M = new VideoBitrate("3.5 Mbit/s", "3500k");
        public static readonly VideoBitrate AB_3_8M = new VideoBitrate("3.8 Mbit/s", "3800k");
        public static readonly VideoBitrate AB_4_5M = new VideoBitrate("4.5 Mbit/s", "4500k");
        public static readonly VideoBitrate AB_6_8M = new VideoBitrate("6.8 Mbit/s", "6800k");
        public static readonly VideoBitrate AB_9_8M = new VideoBitrate("9.8 Mbit/s", "9800k");
        public static readonly VideoBitrate AB_15M = new VideoBitrate("15 Mbit/s", "15000k");
        public static readonly VideoBitrate AB_19M = new VideoBitrate("19 Mbit/s", "19000k");
        public static readonly VideoBitrate AB_24M = new VideoBitrate("24 Mbit/s", "24000k");
        public static readonly VideoBitrate AB_25M = new VideoBitrate("25 Mbit/s", "25000k");
        public static readonly VideoBitrate AB_40M = new VideoBitrate("40 Mbit/s", "40000k");

        /// <summary>
        /// Lists all seventeen instances, AUTO first and then in ascending rate. The private setter
        /// stops other classes from replacing the array, but its elements and their properties can
        /// still be changed.
        /// </summary>
        public static VideoBitrate[] ALL_OPTIONS { get; private set; } = new[] { AUTO, AB_16, AB_128, AB_400, AB_750, AB_1M, AB_2_5M, AB_3_5M, AB_3_8M, AB_4_5M, AB_6_8M, AB_9_8M, AB_15M, AB_19M, AB_24M, AB_25M, AB_40M };


        public string Name { get; set; }
        public string FfmpegCommand { get; set; }


        public VideoBitrate(string name, string ffmpegCommand)
        {
            Name = name;
            FfmpegCommand = ffmpegCommand;
        }


        /// <summary>
        /// Leaves both strings null until they are set.
        /// </summary>
        public VideoBitrate()
        {

        }

        public override bool Equals(object obj)
        {
            return Equals(obj as VideoBitrate);
        }

        /// <summary>
        /// Two instances are equal when both the display name and the ffmpeg value match, compared
        /// case-sensitively. Null is never equal to an instance.
        /// </summary>
        public bool Equals(VideoBitrate other)
        {
            return other != null &&
                   Name.Equals(other.Name) &&
                   FfmpegCommand.Equals(other.FfmpegCommand);
        }

        /// <summary>
        /// Hashes the same two strings that Equals compares, so equal instances produce equal
        /// hashes.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = -2055704729;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Name);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(FfmpegCommand);
            return hashCode;
        }

        /// <summary>
        /// The default comparer deals with nulls on either side, so two nulls are equal. Otherwise
        /// Equals decides.
        /// </summary>
        public static bool operator ==(VideoBitrate left, VideoBitrate right)
        {
            return EqualityComparer<VideoBitrate>.Default.Equals(left, right);
        }

        public static bool operator !=(VideoBitrate left, VideoBitrate right)
        {
            return !(left == right);
        }
    }

}
