/*
 * Tests the ffmpeg layer without the view models. FfmpegOutputParser sorts ffmpeg's output lines
 * and reads the position from progress lines. MyFfprobe reads a generated video and fails on a
 * text file. MyFfmpeg runs the process, raises its progress, exit and cancel events, and writes a
 * log under the data folder. MyFfmpeg.DataFolder is static and set before each run, so the log
 * goes into the test's own folder.
 */
using Converter4Video.Ffmpeg.ffmpeg3;
using Converter4Video.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Converter4Video.Tests
{
    public class FfmpegTests
    {
        [Fact]
        public void ParserSortsLinesThatFfmpeg5Writes()
        {
            FfmpegOutputParser parser = new FfmpegOutputParser();
            // These lines are written as ffmpeg 5 prints them; the progress line with N/A values
            // comes from a run without a known output size or time.
            Dictionary<string, FfmpegLineTypes> lines = new Dictionary<string, FfmpegLineTypes>
            {
                ["frame=   75 fps=0.0 q=-1.0 Lsize=      62kB time=00:00:03.03 bitrate= 168.4kbits/s speed=42.6x    "] = FfmpegLineTypes.LINE_PROGRESS,
                ["size=N/A time=N/A bitrate=N/A speed=N/A    "] = FfmpegLineTypes.LINE_PROGRESS,
                ["[ac3 @ 0x55890899d8c0] Specified channel layout '7.1' is not supported"] = FfmpegLineTypes.LINE_HIGH,
                ["Error initializing output stream 0:1 -- Error while opening encoder for output stream #0:1 - maybe incorrect parameters such as bit_rate, rate, width or height"] = FfmpegLineTypes.LINE_HIGH,
                ["Conversion failed!"] = FfmpegLineTypes.LINE_ERROR,
                ["t.txt: Invalid data found when processing input"] = FfmpegLineTypes.LINE_ERROR,
                ["/tmp/nodir/x.mp4: No such file or directory"] = FfmpegLineTypes.LINE_OPENING_FILE,
                ["Input #0, mov,mp4,m4a,3gp,3g2,mj2, from 'src.mp4':"] = FfmpegLineTypes.LINE_INFO,
                ["  Stream #0:0 -> #0:0 (h264 (native) -> h264 (libx264))"] = FfmpegLineTypes.LINE_INFO,
                ["[libx264 @ 0x556043602480] frame I:1     Avg QP:23.02  size:  1817"] = FfmpegLineTypes.LINE_INFO,
                ["something ffmpeg never wrote"] = FfmpegLineTypes.LINE_RANDOM,
            };
            foreach (KeyValuePair<string, FfmpegLineTypes> line in lines)
            {
                // Pairing each line with its type makes a failure show which line was sorted
                // wrongly.
                Assert.Equal((line.Key, line.Value), (line.Key, parser.GetLineType(line.Key)));
            }

            // time=00:00:03.03 is 3 seconds and 3 hundredths, so the position is 3030 ms.
            Assert.Equal(TimeSpan.FromMilliseconds(3030), parser.GetProgressInformation(lines.Keys.First(), FfmpegLineTypes.LINE_PROGRESS).Position);
            // A time of N/A gives a position of zero rather than an error.
            Assert.Equal(TimeSpan.Zero, parser.GetProgressInformation(lines.Keys.ElementAt(1), FfmpegLineTypes.LINE_PROGRESS).Position);
        }

        [Fact]
        public void FfprobeReadsAVideoAndFailsOnOtherFiles()
        {
            using TestFolder folder = new TestFolder();
            string notAVideo = Path.Combine(folder.Root, "notes.txt");
            File.WriteAllText(notAVideo, "no video");

            // MakeVideo gives a 3-second 160x120 clip with mono AAC audio.
            Video video = MyFfprobe.GetVideo(folder.MakeVideo("clip", 3));

            Assert.Equal(FileInfoState.Success, video.State);
            Assert.Equal("clip", video.DisplayName);
            Assert.Equal(".mp4", video.Extension);
            Assert.InRange(video.DurationInMillis, 2900, 3200);
            // Duration is the whole seconds as hh:mm:ss, while DurationInMillis keeps the exact
            // length.
            Assert.Equal("00:00:03", video.Duration);
            Assert.Equal("25 fps", video.Framerate);
            Assert.Equal((160, 120), (video.Width, video.Height));
            Assert.Equal(("h264", "yuv420p", "aac", "mono"), (video.VideoCodec, video.PixelFormat, video.AudioCodec, video.AudioChannel));
            Assert.Contains("mp4", video.Container);
            Assert.Equal(FileInfoState.Failed, MyFfprobe.GetVideo(notAVideo).State);
        }

        [Fact]
        public void RunWritesTheOutputAndALogFile()
        {
            using TestFolder folder = new TestFolder();
            MyFfmpeg.DataFolder = folder.Data;
            string input = folder.MakeVideo("clip", 2);
            string output = Path.Combine(folder.Output, "clip.mkv");
            List<string> lines = new List<string>();
            string exitMessage = null;

            MyFfmpeg ffmpeg = new MyFfmpeg(null);
            ffmpeg.OnProgress += lines.Add;
            ffmpeg.OnProcessExited += message => exitMessage = message;
            ffmpeg.RunFfmpeg($"-y -i \"{input}\" -c:v libx264 \"{output}\"", 2000, string.Empty);

            // The exit event carries the process's exit code as text; 0 means ffmpeg succeeded.
            Assert.Equal("ffmpeg exited with code 0", exitMessage);
            Assert.True(new FileInfo(output).Length > 0);
            // Progress lines reach OnProgress as ffmpeg wrote them.
            Assert.Contains(lines, line => line.StartsWith("frame="));
            // Exactly one log file is written, inside the encoding log directory under the data
            // folder.
            string log = Directory.GetFiles(Path.Combine(folder.Data, StringConstants.EncodingProcessLogDirectoryName)).Single();
            Assert.StartsWith(StringConstants.EncodingProcessLogFilePrefix, Path.GetFileName(log));
            // The log holds the same lines the progress event delivered, up to the last one.
            Assert.Contains(lines.Last(), File.ReadAllText(log));
        }

        [Fact]
        public async Task CancelEndsARunningFfmpegOrKeepsItFromStarting()
        {
            using TestFolder folder = new TestFolder();
            MyFfmpeg.DataFolder = folder.Data;
            List<string> events = new List<string>();
            MyFfmpeg ffmpeg = new MyFfmpeg(null);
            ffmpeg.OnProgress += line => { if (line.StartsWith("frame=")) events.Add("progress"); };
            ffmpeg.OnCancelled += (sender, e) => events.Add("cancelled");
            ffmpeg.OnProcessExited += message => events.Add("exited");

            // An endless input: only Cancel ends this run.
            Task run = Task.Run(() => ffmpeg.RunFfmpeg($"-re -f lavfi -i testsrc -f null -", 0, string.Empty));
            // Waits until ffmpeg reports progress, so Cancel hits a running process.
            TestFolder.WaitUntil(() => events.Contains("progress"), 30);
            ffmpeg.Cancel();
            await run.WaitAsync(TimeSpan.FromSeconds(10));
            // Progress events are left out; cancel must be reported before exit, and each only
            // once.
            Assert.Equal(new[] { "cancelled", "exited" }, events.Where(e => e != "progress"));

            events.Clear();
            MyFfmpeg cancelledFirst = new MyFfmpeg(null);
            cancelledFirst.OnCancelled += (sender, e) => events.Add("cancelled");
            cancelledFirst.OnProcessExited += events.Add;
            // Cancel on a fresh instance, before RunFfmpeg is called, must stop the later run from
            // starting a process.
            cancelledFirst.Cancel();
            cancelledFirst.RunFfmpeg("-re -f lavfi -i testsrc -f null -", 0, string.Empty);
            // Instead of an exit code, the exit event carries a message saying the run was
            // cancelled before it started.
            Assert.Equal(new[] { "cancelled", "ffmpeg was cancelled before it started" }, events);
        }
    }
}
