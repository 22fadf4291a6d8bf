/*
 * Test helper that makes a temporary folder, fills it with short ffmpeg-generated videos, and
 * builds a main view model whose data and output folders sit inside it. Tests pass those videos to
 * Start, pick a preset, and call RunToEnd, which waits until the state machine reaches
 * POSTCONVERSION. Probe then reads the results back as ffprobe JSON, and Dispose deletes the whole
 * folder tree.
 */
using Converter4Video.ViewModel.ViewModels;
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

// The conversions share the two cores, and MyFfmpeg.DataFolder and AbstractApplication.Log are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Converter4Video.Tests
{
    /// <summary>
    /// A temporary folder with the program's data and output folders, and short videos made by ffmpeg.
    /// </summary>
    internal sealed class TestFolder : IDisposable
    {
        /// <summary>
        /// Created once per instance under a unique "c4v-" name.
        /// </summary>
        public string Root { get; } = Directory.CreateTempSubdirectory("c4v-").FullName;
        public string Data => Path.Combine(Root, "data");
        /// <summary>
        /// CreateDirectory does nothing if the folder already exists, so every read returns the
        /// same path.
        /// </summary>
        public string Output => Directory.CreateDirectory(Path.Combine(Root, "out")).FullName;

        public string MakeVideo(string name, int seconds)
        {
            string path = Path.Combine(Root, name + ".mp4");
            // The video is a 160x120, 25 fps test pattern with a sine tone, cut to the given
            // number of seconds; -y overwrites an existing file.
            Run("ffmpeg", $"-v error -y -f lavfi -i testsrc=size=160x120:rate=25 -f lavfi -i sine -t {seconds} -pix_fmt yuv420p \"{path}\"");
            return path;
        }

        /// <summary>
        /// The main view model with this folder's data and output, and the given files dropped on the list.
        /// </summary>
        public MainViewModel Start(params string[] files)
        {
            MainViewModel vm = new MainViewModel(Data, Output);
            vm.VideoListViewModel.AddFiles(files);
            return vm;
        }

        public void Dispose() => Directory.Delete(Root, true);

        public static void SelectPreset(MainViewModel vm, string name)
        {
            PresetViewViewModel presets = vm.ConfigViewModel.PresetViewModel;
            // First throws if no preset has that name.
            presets.SelectedPreset = presets.Presets.First(p => p.Preset.PresetName == name);
        }

        public static void RunToEnd(MainViewModel vm, Enums.ConverterAction action)
        {
            bool finished = false;
            // Subscribes before running so no transition is missed; |= keeps finished true even
            // after the state moves past POSTCONVERSION.
            vm.SystemStateMachine.StateChanged += (sender, e) => finished |= e.CurrentState == SystemStateMachine.State.POSTCONVERSION;
            vm.RunCommand.Execute(action);
            WaitUntil(() => finished);
        }

        public static JObject Probe(string path) => JObject.Parse(Run("ffprobe", $"-v quiet -print_format json -show_format -show_streams \"{path}\""));

        public static void WaitUntil(Func<bool> condition, int seconds = 120)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Returns at once if the condition already holds; otherwise it checks every 50 ms and
            // throws once the time limit passes.
            while (!condition())
            {
                if (watch.Elapsed.TotalSeconds > seconds)
                {
                    throw new TimeoutException();
                }
                Thread.Sleep(50);
            }
        }

        private static string Run(string program, string arguments)
        {
            using Process process = Process.Start(new ProcessStartInfo(program, arguments) { RedirectStandardOutput = true });
            // Reads all output before waiting, so a full pipe cannot block the child process.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
            return output;
        }
    }
}
