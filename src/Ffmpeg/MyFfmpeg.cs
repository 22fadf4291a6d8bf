using AbLog.Commons.Interfaces;
using Converter4Video.Model;
using System;
using System.Diagnostics;
using System.IO;

namespace Converter4Video.Ffmpeg.ffmpeg3
{
    /// <summary>
    /// Runs one ffmpeg process, reports each line it writes and keeps them in a log file.
    /// </summary>
    public class MyFfmpeg
    {
        /// <summary>
        /// The program's data folder; each run's log goes to its conversions folder.
        /// </summary>
        public static string DataFolder { get; set; }

        public event Action<string> OnProgress;
        public event Action<string> OnProcessExited;
        public event EventHandler OnCancelled;

        private readonly IAbLog _log;
        private readonly object _lock = new object();
        private Process _process;
        private bool _cancelled;

        public MyFfmpeg(IAbLog log)
        {
            _log = log;
        }

        /// <summary>
        /// Returns after ffmpeg has exited and OnCancelled (if cancelled) and OnProcessExited have
        /// run. ffmpegFolder holds the ffmpeg program; empty finds it on PATH.
        /// </summary>
        public void RunFfmpeg(string arguments, int durationInMillis, string ffmpegFolder)
        {
            string logFolder = Path.Combine(DataFolder, StringConstants.EncodingProcessLogDirectoryName);
            Directory.CreateDirectory(logFolder);
            string logFile = Path.Combine(logFolder, $"{StringConstants.EncodingProcessLogFilePrefix}_{DateTime.Now:yyyyMMdd_HHmmss_fff}_{Guid.NewGuid():N}.txt");

            string exitMessage = "ffmpeg was cancelled before it started";
            using (StreamWriter logWriter = new StreamWriter(logFile))
            using (Process process = new Process())
            {
                logWriter.WriteLine($"ffmpeg {arguments} (input duration {durationInMillis} ms)");
                process.StartInfo = new ProcessStartInfo(Path.Combine(ffmpegFolder, "ffmpeg"), arguments)
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardError = true
                };

                lock (_lock)
                {
                    if (!_cancelled)
                    {
                        process.Start();
                        _process = process;
                    }
                }

                if (_process != null)
                {
                    string line;
                    while ((line = process.StandardError.ReadLine()) != null)
                    {
                        logWriter.WriteLine(line);
                        OnProgress?.Invoke(line);
                    }
                    process.WaitForExit();
                    exitMessage = $"ffmpeg exited with code {process.ExitCode}";
                }
                logWriter.WriteLine(exitMessage);
            }

            if (_cancelled)
            {
                OnCancelled?.Invoke(this, EventArgs.Empty);
            }
            OnProcessExited?.Invoke(exitMessage);
        }

        /// <summary>
        /// Ends the running ffmpeg, or keeps it from starting; RunFfmpeg then raises OnCancelled.
        /// </summary>
        public void Cancel()
        {
            lock (_lock)
            {
                _cancelled = true;
                try
                {
                    _process?.Kill();
                }
                catch (InvalidOperationException e)
                {
                    // ffmpeg has already exited.
                    _log.Debug("ffmpeg was not running: " + e.Message);
                }
            }
        }
    }
}
