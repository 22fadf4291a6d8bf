/*
 * Drives real conversions through MainViewModel on short videos from MakeVideo and checks the
 * output files, progress and error state of each listed video. RunToEnd and WaitUntil wait for the
 * background runs. The cancel tests start with RunCommand and wait for the first video's progress
 * to move before cancelling. TheFfmpegCommandFollowsTheSourceAndThePreset checks the argument
 * string from ConversionSettings directly: scaling, frame rate, pixel format, the sample window
 * and the free output name.
 */
using Converter4Video.Enums;
using Converter4Video.Model;
using Converter4Video.Model.Formats;
using Converter4Video.Services;
using Converter4Video.ViewModel.ViewModels;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Linq;
using Xunit;
using Preset = Converter4Video.Model.Preset;

namespace Converter4Video.Tests
{
    public class ConversionTests
    {
        [Fact]
        public void AddedFilesAreListedWithWhetherTheyCouldBeRead()
        {
            using TestFolder folder = new TestFolder();
            // A text file stands for a file ffprobe cannot read.
            string notAVideo = Path.Combine(folder.Root, "notes.txt");
            File.WriteAllText(notAVideo, "no video");

            // Start adds these files to the list as a drop would.
            MainViewModel vm = folder.Start(folder.MakeVideo("clip", 2), notAVideo);
            // AddFiles returns on null, so the list stays at the two files above.
            vm.VideoListViewModel.AddFiles(null);

            // Both files are listed, in the order they were added, and only the state differs.
            Assert.Equal(new[] { FileInfoState.Success, FileInfoState.Failed }, vm.VideoListViewModel.Videos.Select(v => v.Video.State));
        }

        [Fact]
        public void ConvertWritesThePresetsFormatUnderAFreeName()
        {
            using TestFolder folder = new TestFolder();
            MainViewModel vm = folder.Start(folder.MakeVideo("clip", 2));
            TestFolder.SelectPreset(vm, "Web Video");

            TestFolder.RunToEnd(vm, ConverterAction.Convert);
            // The second run finds clip.mp4 already there and has to write clip (1).mp4 instead.
            TestFolder.RunToEnd(vm, ConverterAction.Convert);

            JObject probe = TestFolder.Probe(Path.Combine(folder.Output, "clip.mp4"));
            Assert.Contains("mp4", (string)probe["format"]["format_name"]);
            // The Web Video preset gives h264 at a height of 360 in the first stream.
            Assert.Equal(("h264", 360), ((string)probe["streams"][0]["codec_name"], (int)probe["streams"][0]["height"]));
            Assert.True(File.Exists(Path.Combine(folder.Output, "clip (1).mp4")));
            // After the run the video's progress has reached the end of its 0 to 100 range.
            Assert.Equal(100, vm.VideoListViewModel.Videos[0].Progress);
        }

        [Fact]
        public void SampleSelectedWritesTenSecondsNamedAfterThePreset()
        {
            using TestFolder folder = new TestFolder();
            // A 14-second source, longer than a sample, so the sample is a cut and not the whole
            // video.
            MainViewModel vm = folder.Start(folder.MakeVideo("long", 14));
            TestFolder.SelectPreset(vm, "MP4");

            TestFolder.RunToEnd(vm, ConverterAction.SampleSelected);

            // A sample is named after the video and the preset, joined by an underscore.
            double seconds = (double)TestFolder.Probe(Path.Combine(folder.Output, "long_MP4.mp4"))["format"]["duration"];
            // The range allows for container rounding around the ten seconds.
            Assert.InRange(seconds, 9.9, 10.2);
        }

        [Fact]
        public void SampleFavouritesWritesASampleForEachFavourite()
        {
            using TestFolder folder = new TestFolder();
            MainViewModel vm = folder.Start(folder.MakeVideo("clip", 2));
            ConfigTests.SaveFavourite(vm, "Small MKV", Container.MKV, AudioCodec.OPUS);
            ConfigTests.SaveFavourite(vm, "Web M", Container.WEBM, AudioCodec.VORBIS);

            // Every favourite gives one sample, named after the video and the favourite, with its
            // own container's extension.
            TestFolder.RunToEnd(vm, ConverterAction.SampleFavourites);

            // Sorting makes the comparison independent of the order in which the files were
            // written.
            Assert.Equal(new[] { "clip_Small MKV.mkv", "clip_Web M.webm" }, Directory.GetFiles(folder.Output).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public void NothingStartsWithoutAVideoAPresetOrAFavourite()
        {
            using TestFolder folder = new TestFolder();
            MainViewModel noVideo = folder.Start();
            TestFolder.SelectPreset(noVideo, "MP4");
            // There is a preset but no video, so Run must leave the state machine where it was.
            noVideo.Run(ConverterAction.Convert);
            Assert.Equal(SystemStateMachine.State.PRECONVERSION, noVideo.CurrentState);

            MainViewModel vm = folder.Start(folder.MakeVideo("clip", 2));
            // A video but no preset: Convert does nothing, and with no favourites saved neither
            // does SampleFavourites.
            vm.Run(ConverterAction.Convert);
            vm.Run(ConverterAction.SampleFavourites);
            Assert.Equal(SystemStateMachine.State.PRECONVERSION, vm.CurrentState);
        }

        [Fact]
        public void CancelAllStopsTheRunningVideoAndStartsNoOther()
        {
            using TestFolder folder = new TestFolder();
            (MainViewModel vm, VideoViewModel first) = ConvertTwoVideosUntilTheFirstProgresses(folder, ConverterAction.Convert);

            // Calling Run again during the conversion must not disturb it, and the first video's
            // progress stays above zero.
            vm.Run(ConverterAction.Convert);
            Assert.NotEqual(0, first.Progress);
            vm.CancelAllCommand.Execute(null);
            TestFolder.WaitUntil(() => vm.CurrentState == SystemStateMachine.State.POSTCONVERSION);

            // The second video had not started, yet it is marked Cancelled as well.
            Assert.All(vm.VideoListViewModel.Videos, v => Assert.Equal(ConversionErrorState.Cancelled, v.ConversionState));
            Assert.NotEqual(100, first.Progress);
            // No output is left, so the partial file of the interrupted video is gone too.
            Assert.Empty(Directory.GetFiles(folder.Output));
        }

        [Fact]
        public void CancellingOneVideoSkipsItsOtherFavouritesAndLetsTheOthersConvert()
        {
            using TestFolder folder = new TestFolder();
            (MainViewModel vm, VideoViewModel first) = ConvertTwoVideosUntilTheFirstProgresses(folder, ConverterAction.SampleFavourites);

            // Only the first video is cancelled, including the favourite samples it had not
            // reached yet.
            vm.CancelVideoCommand.Execute(first);
            TestFolder.WaitUntil(() => vm.CurrentState == SystemStateMachine.State.POSTCONVERSION);

            Assert.Equal(ConversionErrorState.Cancelled, first.ConversionState);
            Assert.NotEqual(100, first.Progress);
            // The second video still gets a sample for both favourites, and the first gets none.
            Assert.Equal(new[] { "second_TV 1.mp4", "second_TV 2.mp4" }, Directory.GetFiles(folder.Output).Select(Path.GetFileName).OrderBy(n => n));
        }

        /// <summary>
        /// The TV preset, also kept as two favourites, takes its time over a 20 s video, so a cancel
        /// can land in the middle.
        /// </summary>
        private static (MainViewModel, VideoViewModel) ConvertTwoVideosUntilTheFirstProgresses(TestFolder folder, ConverterAction action)
        {
            // The 20-second first video keeps ffmpeg busy long enough; the 2-second second video
            // finishes quickly.
            MainViewModel vm = folder.Start(folder.MakeVideo("first", 20), folder.MakeVideo("second", 2));
            TestFolder.SelectPreset(vm, "TV");
            ConfigTests.SaveFavourite(vm, "TV 1", Container.MP4, AudioCodec.AAC);
            ConfigTests.SaveFavourite(vm, "TV 2", Container.MP4, AudioCodec.AAC);
            // RunCommand returns while the conversion goes on, so the helper polls the first
            // video's progress.
            vm.RunCommand.Execute(action);
            VideoViewModel first = vm.VideoListViewModel.Videos[0];
            TestFolder.WaitUntil(() => first.Progress > 0);
            return (vm, first);
        }

        [Fact]
        public void ASettingThatFfmpegRefusesReachesTheItem()
        {
            using TestFolder folder = new TestFolder();
            MainViewModel vm = folder.Start(folder.MakeVideo("clip", 2));
            // ffmpeg's ac3 encoder refuses the UHD preset's 7.1 channels.
            TestFolder.SelectPreset(vm, "UHD");

            TestFolder.RunToEnd(vm, ConverterAction.Convert);

            VideoViewModel video = vm.VideoListViewModel.Videos[0];
            // The text is the preset name and the kind of the first error, which a later
            // "Conversion failed!" line does not replace.
            Assert.Equal("UHD: settings too high or not supported", video.ConversionError);
            Assert.Equal(ConversionErrorState.Failure, video.ConversionState);
        }

        [Fact]
        public void AnEmptyOrInvalidNameShowsTheErrorAndIsNotTaken()
        {
            using TestFolder folder = new TestFolder();
            VideoViewModel video = folder.Start(folder.MakeVideo("clip", 1)).VideoListViewModel.Videos[0];

            // An empty name is refused: the old name stays and NameError is set.
            video.DisplayName = "";
            Assert.Equal(("clip", true), (video.DisplayName, video.NameError));
            // A slash changes under file-name sanitising, so this name is refused too.
            video.DisplayName = "a/b";
            Assert.Equal(("clip", true), (video.DisplayName, video.NameError));
            video.DisplayName = "holiday";
            // A valid name clears the error and reaches the underlying Video.
            Assert.Equal(("holiday", false), (video.Video.DisplayName, video.NameError));
        }

        [Fact]
        public void RemovingAVideoTakesItOffTheList()
        {
            using TestFolder folder = new TestFolder();
            MainViewModel vm = folder.Start(folder.MakeVideo("clip", 1));

            // The command takes the item to remove as its parameter.
            vm.VideoListViewModel.RemoveVideoCommand.Execute(vm.VideoListViewModel.Videos[0]);

            Assert.Empty(vm.VideoListViewModel.Videos);
        }

        [Fact]
        public void TheFfmpegCommandFollowsTheSourceAndThePreset()
        {
            using TestFolder folder = new TestFolder();
            // A 60-second, 25 fps source with no real file behind it; only these fields feed the
            // command.
            Video video = new Video { FilePath = "in.mp4", DisplayName = "clip", DurationInMillis = 60000, Framerate = "25 fps", PixelFormat = "yuv420p" };
            // Item1 of the returned tuple is the ffmpeg argument string.
            string Command(Preset preset, bool isSample = false) => new ConversionSettings(preset, folder.Output).GetFfmpegCommand(null, video, isSample).Item1;
            // Only the codec and the frame rate vary; Resolution.HD gives the 720 in every scale
            // filter.
            Preset Make(VideoCodec codec, Framerate framerate) => new Preset(0, "My preset", Container.MKV, codec, AudioCodec.MP3, Resolution.HD, AudioBitrate.AUTO, VideoBitrate.AUTO, framerate, AudioChannel.Stereo, PresetIcon.Custom);

            // The width divisor follows the codec: H265 gets -8, H264 -2 and VP9 -1. In ffmpeg's
            // scale filter a negative width keeps the aspect ratio, and -2 or -8 also round the
            // width to a multiple of 2 or 8.
            Assert.Contains("-vf scale=-8:720 ", Command(Make(VideoCodec.H265, Framerate.AUTO)));
            Assert.Contains("-vf scale=-2:720 ", Command(Make(VideoCodec.H264, Framerate.AUTO)));
            Assert.Contains("-vf scale=-1:720 ", Command(Make(VideoCodec.VP9, Framerate.FP29_97)));
            Assert.Contains("-r 29.97 ", Command(Make(VideoCodec.VP9, Framerate.FP29_97)));
            // For the 60-second video the ten-second sample starts at 20.0, and -y lets ffmpeg
            // overwrite an existing file.
            Assert.StartsWith("-y -t 10.0 -ss 20.0 -i ", Command(Make(VideoCodec.H264, Framerate.AUTO), true));
            Assert.EndsWith("clip_My preset.mkv\"", Command(Make(VideoCodec.H264, Framerate.AUTO), true));
            video.DurationInMillis = 12000;
            // With 12 seconds the sample starts at the beginning.
            Assert.Contains("-ss 0.0 ", Command(Make(VideoCodec.H264, Framerate.AUTO), true));
            video.DurationInMillis = 9000;
            // A 9-second source is shorter than a sample, so no -t limit is given.
            Assert.DoesNotContain("-t ", Command(Make(VideoCodec.H264, Framerate.AUTO), true));

            video.Framerate = "NaN fps";
            video.PixelFormat = "yuvj422p";
            string command = Command(Make(VideoCodec.H264, Framerate.AUTO));
            // An unreadable source frame rate falls back to 30, and the yuvj422p pixel format is
            // converted to yuv420p.
            Assert.Contains("-max_muxing_queue_size 4096 -r 30 -pix_fmt yuv420p ", command);
            // A fixed preset frame rate is used whatever the source says.
            Assert.Contains("-r 24 ", Command(Make(VideoCodec.H264, Framerate.FP24)));

            File.WriteAllText(Path.Combine(folder.Output, "clip.mkv"), "");
            File.WriteAllText(Path.Combine(folder.Output, "clip (1).mkv"), "");
            // With clip.mkv and clip (1).mkv taken, the next free name is clip (2).mkv.
            Assert.EndsWith("clip (2).mkv\"", Command(Make(VideoCodec.H264, Framerate.AUTO)));
        }

        [Fact]
        public void DeleteFileRemovesAReadOnlyFileAndIgnoresAMissingOne()
        {
            using TestFolder folder = new TestFolder();
            string path = Path.Combine(folder.Output, "partial.mp4");
            File.WriteAllText(path, "partial");
            // A read-only file has to be deletable, for example a partial output after a cancel.
            File.SetAttributes(path, FileAttributes.ReadOnly);

            VideoConverter.DeleteFile(path);
            // The second call finds no file and must not throw.
            VideoConverter.DeleteFile(path);

            Assert.False(File.Exists(path));
        }
    }
}
