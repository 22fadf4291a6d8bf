/*
 * Runs ffprobe, looked up by name alone, with quiet JSON output of the format and all streams, and
 * builds a Video from the first video stream and the first audio stream. The Video starts out
 * Failed, holding only its path, name and extension. Both early returns leave it in that state,
 * and only the last step marks it Success once every field is filled.
 */
using Converter4Video.Model;
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Converter4Video.Ffmpeg.ffmpeg3
{
    /// <summary>
    /// Reads a video's details with ffprobe's JSON output.
    /// </summary>
    public static class MyFfprobe
    {
        /// <summary>
        /// State is Failed when ffprobe can't read the file or finds no video stream in it.
        /// </summary>
        public static Video GetVideo(string filePath)
        {
            Video video = new Video
            {
                FilePath = filePath,
                DisplayName = Path.GetFileNameWithoutExtension(filePath),
                Extension = Path.GetExtension(filePath),
                State = FileInfoState.Failed
            };

            // The path is wrapped in double quotes so a path with spaces stays one argument; "-v
            // quiet" keeps log lines out of the output, so standard output holds just the JSON.
            ProcessStartInfo startInfo = new ProcessStartInfo("ffprobe", $"-v quiet -print_format json -show_format -show_streams \"{filePath}\"")
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true
            };
            string output;
            using (Process process = Process.Start(startInfo))
            {
                // The whole output is read before WaitForExit, because a redirected pipe that
                // fills up would block ffprobe and the wait would not return.
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // A non-zero exit code means ffprobe could not read the file, and the Video goes
                // back still marked Failed.
                if (process.ExitCode != 0)
                {
                    return video;
                }
            }

            JObject json = JObject.Parse(output);
            // This takes the first stream whose codec_type is "video", or null when there is none
            // or no "streams" array; the audio stream may be null, and the audio fields below then
            // become null.
            JToken videoStream = json["streams"]?.FirstOrDefault(s => (string)s["codec_type"] == "video");
            JToken audioStream = json["streams"]?.FirstOrDefault(s => (string)s["codec_type"] == "audio");
            if (videoStream == null)
            {
                return video;
            }

            // The duration is a seconds string with an invariant decimal point, and a missing one
            // counts as "0"; for example "12.3456" gives 12345 ms, since the cast truncates, and a
            // display of "00:00:12".
            double seconds = double.Parse((string)json["format"]["duration"] ?? "0", CultureInfo.InvariantCulture);
            video.DurationInMillis = (int)(seconds * 1000);
            video.Duration = TimeSpan.FromMilliseconds(video.DurationInMillis).ToString(@"hh\:mm\:ss");

            // "25/1" gives 25 fps; an unknown rate, "0/0", gives NaN fps.
            string[] rate = ((string)videoStream["avg_frame_rate"] ?? "0/0").Split('/');
            // For example "30000/1001" gives 29.97002997…, which shows as "29.97 fps" after
            // rounding to two places.
            double fps = double.Parse(rate[0], CultureInfo.InvariantCulture) / double.Parse(rate[1], CultureInfo.InvariantCulture);
            video.Framerate = Math.Round(fps, 2).ToString(CultureInfo.InvariantCulture) + " fps";

            video.VideoCodec = (string)videoStream["codec_name"];
            video.VideoBitrate = (string)videoStream["bit_rate"];
            video.PixelFormat = (string)videoStream["pix_fmt"];
            // A missing width or height becomes 0.
            video.Width = (int?)videoStream["width"] ?? 0;
            video.Height = (int?)videoStream["height"] ?? 0;
            video.Container = (string)json["format"]["format_name"];
            video.AudioCodec = (string)audioStream?["codec_name"];
            video.AudioBitrate = (string)audioStream?["bit_rate"];
            video.AudioChannel = (string)audioStream?["channel_layout"];
            video.State = FileInfoState.Success;
            return video;
        }
    }
}
