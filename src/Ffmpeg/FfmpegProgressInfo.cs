using System;

namespace Converter4Video.Ffmpeg.ffmpeg3
{
    /// <summary>
    /// What one progress line tells: how far into the input ffmpeg has come.
    /// </summary>
    public class FfmpegProgressInfo
    {
        public TimeSpan Position { get; set; }

        public override string ToString()
        {
            return "Position: " + Position;
        }
    }
}
