namespace Converter4Video.Ffmpeg.ffmpeg3
{
    /// <summary>
    /// The kinds of line that ffmpeg writes while it converts.
    /// </summary>
    public enum FfmpegLineTypes
    {
        /// <summary>A frame=… time=… progress line.</summary>
        LINE_PROGRESS,
        /// <summary>ffmpeg refuses the settings: too high or not supported.</summary>
        LINE_HIGH,
        /// <summary>The conversion failed.</summary>
        LINE_ERROR,
        /// <summary>A file or directory is missing.</summary>
        LINE_OPENING_FILE,
        /// <summary>A known, harmless line: version, streams, encoder notes, summary.</summary>
        LINE_INFO,
        /// <summary>A line the parser doesn't know.</summary>
        LINE_RANDOM
    }
}
