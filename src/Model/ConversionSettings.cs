/*
 * Builds the argument string for one ffmpeg run from a preset and one source video. It also picks
 * an output path in the settings' folder that does not reuse an existing file name.
 * GetFfmpegCommand appends options in a fixed order: overwrite flag, optional sample window,
 * input, scaling, audio, video, frame rate, pixel format, and finally the quoted output path.
 * Preset values equal to the automatic choice add no option, so ffmpeg keeps its own default. On
 * any exception the method logs the video and preset values and rethrows.
 */
using AbLog.Commons.Interfaces;
using Converter4Video.Helper;
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Converter4Video.Model
{
    public class ConversionSettings
    {
        /// <summary>
        /// Converts milliseconds into the whole seconds written for the -t and -ss options.
        /// </summary>
        private const int MillisecPerSec = 1000;
        /// <summary>
        /// Sample length in ms; the "-t" below is derived from it.
        /// </summary>
        public const int ExampleDuration = 10000;


        public string OutputFolder { get; }
        public Preset Preset { get; }

        public ConversionSettings(Preset preset, string folder)
        {
            Preset = preset;
            OutputFolder = folder;
        }

        /// <summary>
        /// Returns the argument string and the output path as a pair, because callers need the path
        /// to find or delete the result. isSample asks for a short cut of the video instead of the
        /// whole file.
        /// </summary>
        public (string, string) GetFfmpegCommand(IAbLog log, Video video, bool isSample = false)
        {
            try
            {
                string command = string.Empty;
                // -y lets ffmpeg overwrite the output without asking, so a run never waits at a
                // prompt.
                command += "-y ";

                // A video no longer than the sample length is converted in full, even when a
                // sample is requested.
                if (isSample && video.DurationInMillis > ExampleDuration)
                {
                    command += $"-t {ExampleDuration / MillisecPerSec}.0 ";

                    // The sample starts a third of the way in. For 60000 ms, start is 20000 and
                    // end is 30000, giving "-t 10.0 -ss 20.0". Start drops back to 0 only for
                    // durations up to 15000 ms: 15000 gives start 5000 and end 15000, which meets
                    // the duration.
                    int start = video.DurationInMillis / 3;

                    int end = start + ExampleDuration;
                    if (video.DurationInMillis <= end)
                    {
                        start = 0;
                    }

                    // Integer division drops the sub-second part, so a start of 20500 ms is
                    // written as "-ss 20.0".
                    command += $"-ss {start / MillisecPerSec}.0 ";
                }

                command += "-i \"" + video.FilePath + "\" ";

                // Resolution
                if (Preset.Resolution != Formats.Resolution.AUTO)
                {
                    if (Preset.PreferedVideoCodec == Formats.VideoCodec.H265)
                    {
                        command += $"-vf scale=-8:{Preset.Resolution.Height} ";
                    }
                    else if (Preset.PreferedVideoCodec == Formats.VideoCodec.H264)
                    {
                        command += $"-vf scale=-2:{Preset.Resolution.Height} ";
                    }
                    else
                    {
                        command += $"-vf scale=-1:{Preset.Resolution.Height} ";
                    }
                }

                // Codecs
                command += "-codec:a " + Preset.PreferedAudioCodec.Encoder + " ";

                // Audio bitrate
                if (Preset.AudioBitrate != Formats.AudioBitrate.AUTO)
                {
                    // The rate is written in kbit/s, so a rate of 128 gives "-b:a 128k".
                    command += $"-b:a {Preset.AudioBitrate.Rate}k ";
                }

                // Audio Channels
                command += $"-ac {Preset.AudioChannel.Channels} ";

                // H265 / AVC1 Video encode
                command += "-c:v " + Preset.PreferedVideoCodec.Encoder + " ";

                // Video bitrate
                if (Preset.VideoBitrate != Formats.VideoBitrate.AUTO)
                {
                    // FfmpegCommand already carries its unit suffix, for example "2500k".
                    command += "-b:v " + Preset.VideoBitrate.FfmpegCommand + " ";
                }

                // A source whose frame rate text is "NaN fps" has no usable rate. For such a
                // source the muxing queue is raised to 4096 packets. If the preset leaves the rate
                // automatic, the output is also forced to 30 fps.
                if (video.Framerate.Equals("NaN fps"))
                {
                    command += "-max_muxing_queue_size 4096 ";
                }

                if (Preset.Framerate != Formats.Framerate.AUTO)
                {
                    // Invariant culture keeps a decimal point, so 29.97 is never written as
                    // "29,97" under a comma-decimal locale.
                    command += "-r " + Preset.Framerate.Rate.ToString(CultureInfo.InvariantCulture.NumberFormat) + " ";
                }
                else if (video.Framerate.Equals("NaN fps"))
                {
                    command += "-r 30 ";
                }

                // yuvj422p is the only source pixel format that triggers a pixel-format option,
                // which converts it to yuv420p.
                if (video.PixelFormat == "yuvj422p")
                {
                    command += "-pix_fmt yuv420p ";
                }


                // Set output filename
                string fileNameWithExtension;
                // Samples add the sanitized preset name to the file name, so samples of one video
                // made with different presets get different names.
                if (isSample)
                {
                    fileNameWithExtension = $"{video.DisplayName}_{FileNameHelper.SanitizeStringForFileName(Preset.PresetName, '_')}.{Preset.Container.Extension}";
                }
                else
                {
                    fileNameWithExtension = $"{video.DisplayName}.{Preset.Container.Extension}";
                }

                // Name clashes in the output folder are resolved before the path is quoted into
                // the command.
                string finalFilePath = GetFilePathForExistingFiles(OutputFolder, fileNameWithExtension);

                // The output path is wrapped in double quotes, as the input path is, so paths
                // containing spaces stay one argument.
                command += "\"" + finalFilePath + "\"";

                log?.Info("ConversionSettings as Ffmpeg command: " + command);

                return (command, finalFilePath);
            }
            catch
            {
                // Most values are read with ?. so that a missing format prints as empty text
                // instead of failing inside the handler.
                if (log != null)
                {
                    StringBuilder sb = new StringBuilder();

                    sb.AppendLine("Error while creating FFMPEG command");

                    sb.AppendLine("Video filepath: " + video?.FilePath);
                    sb.AppendLine("Video display name: " + video?.DisplayName);

                    sb.AppendLine("Preset name: " + Preset.PresetName);
                    sb.AppendLine($"Resolution height: {Preset.Resolution?.Height}");

                    sb.AppendLine("AudioCodec Encoder: " + Preset.PreferedAudioCodec?.Encoder);
                    sb.AppendLine($"AudioBitrate Rate: {Preset.AudioBitrate?.Rate}");
                    sb.AppendLine($"AudioChannel Rate: {Preset.AudioChannel?.Channels}");

                    sb.AppendLine("VideoCodec Encoder: " + Preset.PreferedVideoCodec?.Encoder);
                    sb.AppendLine("VideoBitrate Encoder: " + Preset.VideoBitrate?.FfmpegCommand);
                    sb.AppendLine($"Framerate: {Preset.Framerate?.Rate}");

                    log.Error(sb.ToString());
                }

                // A bare throw passes the original exception and its stack trace on to the caller.
                throw;

            }
        }


        /// <summary>
        /// Appends " (n)" with n counting from 1 until the name is free. Each candidate is built
        /// from the original base name, so if "clip.mp4" and "clip (1).mp4" both exist the result
        /// is "clip (2).mp4", never "clip (1) (2).mp4".
        /// </summary>
        private string GetFilePathForExistingFiles(string folder, string fileNameWithExtension)
        {
            string filename = Path.GetFileNameWithoutExtension(fileNameWithExtension);
            string fileExtension = Path.GetExtension(fileNameWithExtension);

            int appendix = 1;

            while (File.Exists(Path.Combine(folder, fileNameWithExtension)))
            {
                fileNameWithExtension = $"{filename} ({appendix++})" + fileExtension;
            }

            return Path.Combine(folder, fileNameWithExtension);
        }

        /// <summary>
        /// Writes one line per setting for logging. The codecs use their own ToString, and the
        /// other formats use their Name.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("Conversion Settings:");

            sb.AppendLine("Container: " + Preset.Container.Name);

            sb.AppendLine("PresetName: " + Preset.PresetName);
            sb.AppendLine($"Video codec: {Preset.PreferedVideoCodec}");
            sb.AppendLine($"Audio codec: {Preset.PreferedAudioCodec}");
            sb.AppendLine("Resolution: " + Preset.Resolution.Name);

            sb.AppendLine("Audio bitrate: " + Preset.AudioBitrate.Name);
            sb.AppendLine("Audio channel: " + Preset.AudioChannel.Name);
            sb.AppendLine("Framerate: " + Preset.Framerate.Name);

            return sb.ToString();
        }
    }
}
