using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Converter4Video.Ffmpeg.ffmpeg3
{
    /// <summary>
    /// Sorts the lines that ffmpeg 5 writes to stderr and reads the position from progress lines.
    /// </summary>
    public class FfmpegOutputParser
    {
        private static readonly Regex ProgressRegex = new Regex(@"^\s*(frame|size)=.*time=(?<time>\S+)");
        private static readonly Regex InfoRegex = new Regex(@"^(\s|ffmpeg version|Input #|Output #|Stream mapping:|Press \[q\]|\[[^\]]+ @ |video:)");

        public FfmpegLineTypes GetLineType(string line)
        {
            if (ProgressRegex.IsMatch(line))
            {
                return FfmpegLineTypes.LINE_PROGRESS;
            }
            // e.g. "Specified channel layout '7.1' is not supported", then "Error initializing output
            // stream 0:1 -- ... maybe incorrect parameters such as bit_rate, rate, width or height"
            if (line.Contains("maybe incorrect parameters") || line.Contains("is not supported"))
            {
                return FfmpegLineTypes.LINE_HIGH;
            }
            if (line.EndsWith("No such file or directory"))
            {
                return FfmpegLineTypes.LINE_OPENING_FILE;
            }
            if (line.StartsWith("Conversion failed!") || line.StartsWith("Unknown encoder") || line.EndsWith("Invalid data found when processing input"))
            {
                return FfmpegLineTypes.LINE_ERROR;
            }
            if (InfoRegex.IsMatch(line))
            {
                return FfmpegLineTypes.LINE_INFO;
            }
            return FfmpegLineTypes.LINE_RANDOM;
        }

        /// <summary>
        /// Position is the line's time=, or zero where ffmpeg writes N/A.
        /// </summary>
        public FfmpegProgressInfo GetProgressInformation(string line, FfmpegLineTypes lineType)
        {
            FfmpegProgressInfo info = new FfmpegProgressInfo();
            Match match = ProgressRegex.Match(line);
            if (match.Success && TimeSpan.TryParse(match.Groups["time"].Value, CultureInfo.InvariantCulture, out TimeSpan position))
            {
                info.Position = position;
            }
            return info;
        }
    }
}
