/*
 * Converts a list of videos, each with every given preset, by looping on a background task and
 * driving ffmpeg through MyFfmpeg. Progress, errors and cancellation are reported back to the
 * video view models. For each video and preset, ConvertVideo builds the command, registers the
 * runner in Conversions under the video's UID, and wires handlers that turn ffmpeg output lines
 * into progress or error reports; then it starts the run. Cancel stops the whole batch or one
 * video through the registered runners, and the cancel handler deletes the partial output.
 * OnAllVideoFinish is raised from the task's continuation, which runs whether the loop completed,
 * was cancelled or threw.
 */
using AbLog.Commons.Interfaces;
using Converter4Video.Ffmpeg.ffmpeg3;
using Converter4Video.Helper;
using Converter4Video.Model;
using Converter4Video.ViewModel.ViewModels;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Converter4Video.Services
{
    public class VideoConverter
    {

        public delegate void VideoDelegate(VideoViewModel vid);

        public VideoDelegate OnVideoProgress { get; set; }
        public VideoDelegate OnVideoCancel { get; set; }

        public EventHandler OnAllVideoFinish { get; set; }

        private readonly IAbLog _log;
        private readonly FfmpegOutputParser _outputParser;

        /// <summary>
        /// A new source is created on each Start, so Cancel() signals the batch started most
        /// recently.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// The list from the latest Start. Cancel() marks every video in it as cancelled.
        /// </summary>
        private List<VideoViewModel> _videos;

        /// <summary>
        /// Keyed by video UID, so a video has at most one entry at a time. Each process-exit
        /// handler removes its own entry. Concurrent, because Cancel reads it from the UI thread.
        /// </summary>
        public ConcurrentDictionary<Guid, MyFfmpeg> Conversions { get; private set; }

        public VideoConverter(IAbLog log)
        {
            _log = log;
            _outputParser = new FfmpegOutputParser();
            Conversions = new ConcurrentDictionary<Guid, MyFfmpeg>();
        }


        /// <summary>
        /// Returns as soon as the task is queued. The conversion work and the finish event run off
        /// the calling thread.
        /// </summary>
        public void Start(List<VideoViewModel> videos, List<ConversionSettings> settingsList, bool isSample = false)
        {
            _log.Info($"Start converting videos (Videos: {videos.Count}, Presets: {settingsList.Count}, Sample: {isSample})");
            _videos = videos;
            _cancellationTokenSource = new CancellationTokenSource();

            Task.Run(() =>
            {
                int settingCount = settingsList.Count;
                foreach (VideoViewModel vvm in videos)
                {
                    // A cancelled video runs none of its further presets.
                    for (int i = 0; i < settingCount && vvm.ConversionState != ConversionErrorState.Cancelled; i++)
                    {
                        // After Cancel() this throws OperationCanceledException, which ends the
                        // whole loop. The continuation still runs and raises the finish event.
                        _cancellationTokenSource.Token.ThrowIfCancellationRequested();
                        // The preset index and count let the progress handler place this preset's
                        // share within the video's 0–100 range.
                        ConvertVideo(vvm, settingsList[i], i, settingCount, isSample);
                    }
                    // Each preset gets a slice of 100 / count whole percent, so the slices can sum
                    // below 100 (3 presets give 99). This sets the final value of a video that
                    // was not cancelled.
                    if (vvm.ConversionState != ConversionErrorState.Cancelled)
                    {
                        vvm.Progress = 100;
                    }
                }

            }, _cancellationTokenSource.Token).ContinueWith(tsk =>
            {
                _log.Debug("Conversion consumer thread finished");
                OnAllVideoFinish.Invoke(this, EventArgs.Empty);
            });
        }

        private void ConvertVideo(VideoViewModel vvm, ConversionSettings setting, int settingIndex, int settingsCount, bool isSample)
        {
            // A new runner is created for every preset. TryAdd leaves any entry already stored
            // under this UID in place and returns false instead of replacing it.
            MyFfmpeg ffmpeg = new MyFfmpeg(_log);
            Conversions.TryAdd(vvm.UID, ffmpeg);

            (string command, string finalFilePath) = setting.GetFfmpegCommand(_log, vvm.Video, isSample);

            _log.Info($"Converting video {vvm.FilePath} to {finalFilePath}");
            int progress = 0;


            // Removing the entry when the process exits keeps Conversions limited to runners that
            // have not yet reported exit, and those are the runners Cancel walks.
            ffmpeg.OnProcessExited += (msg) =>
            {
                _log.Info($"Process exited ({vvm.UID})");
                Conversions.TryRemove(vvm.UID, out _);
            };

            ffmpeg.OnProgress += (msg) =>
            {
                _log.Info("OnProgress: " + msg);
                FfmpegLineTypes lineType = _outputParser.GetLineType(msg);
                if (lineType == FfmpegLineTypes.LINE_PROGRESS)
                {
                    FfmpegProgressInfo info = _outputParser.GetProgressInformation(msg, lineType);
                    try
                    {
                        int videoDuration = vvm.Video.DurationInMillis;
                        if (isSample) // Update "progress" for sample
                        {
                            // For a sample, the expected length becomes a third of the duration
                            // plus 10000 ms, so a 60000 ms video counts as 30000.
                            videoDuration = videoDuration / 3 + ConversionSettings.ExampleDuration;
                        }

                        // Example: with 3 presets each slice is 33. For preset index 1 the base is
                        // 33. A position of 15000 of 60000 ms adds round(0.25 × 33) = 8, giving
                        // progress 41.
                        int singlePercentageSettingCount = 100 / settingsCount;
                        int percentageFromSettingCount =  singlePercentageSettingCount * settingIndex;

                        progress = Convert.ToInt32((Math.Round(info.Position.TotalMilliseconds / videoDuration * singlePercentageSettingCount)) + percentageFromSettingCount);
                        _log.Debug($"{info.Position.TotalMilliseconds}/ {videoDuration}, Percentage {progress}");
                        vvm.Progress = progress;
                        OnVideoProgress.Invoke(vvm);
                    }
                    catch (OverflowException e)
                    {
                        _log.Error("Error while calculating progress", e);
                        _log.Error(info);
                        vvm.Progress = 0;
                        OnVideoProgress.Invoke(vvm);
                    }
                }
                else if (lineType == FfmpegLineTypes.LINE_HIGH)
                {
                    _log.Error($"Conversion error: Settings too high ({msg})");
                    // Error lines go to the view model together with the preset that was running
                    // when they appeared.
                    vvm.ReportConversionError(lineType, setting);
                }
                else if (lineType == FfmpegLineTypes.LINE_ERROR)
                {
                    _log.Error($"Conversion error: Failed ({msg})");
                    vvm.ReportConversionError(lineType, setting);
                }
                else if (lineType == FfmpegLineTypes.LINE_OPENING_FILE)
                {
                    _log.Error($"Conversion error: Missing file or directory ({msg})");
                    vvm.ReportConversionError(lineType, setting);
                }
                else if (lineType == FfmpegLineTypes.LINE_RANDOM)
                {
                    // Lines of unknown type are only logged and change no state.
                    _log.Info($"Unknown line for {vvm.DisplayName} {setting.Preset.Container}: {msg}");
                }
            };

            // Deleting the output removes the partial file. If deletion fails, the error is logged
            // and the video is still marked cancelled, which also stops Start's loop from running
            // its remaining presets.
            ffmpeg.OnCancelled += (object process, EventArgs args) =>
            {
                _log.Info($"Conversion cancelled ({vvm.UID})");

                try
                {
                    DeleteFile(finalFilePath);
                }
                catch (Exception e)
                {
                    _log.Error("Could not delete cancelled conversion result", e);
                }

                vvm.ConversionState = ConversionErrorState.Cancelled;
            };

            // The handlers are attached before the run starts, so they see its first output line.
            ffmpeg.RunFfmpeg(command, vvm.Video.DurationInMillis, string.Empty);
        }

        /// <summary>
        /// Order matters. The token is cancelled first so the loop starts no new preset. Then every
        /// video is marked cancelled. Then each registered runner is told to stop.
        /// </summary>
        public void Cancel()
        {
            _log.Info("Cancelling all conversions");

            _cancellationTokenSource.Cancel();

            foreach (VideoViewModel vvm in _videos)
            {
                vvm.ConversionState = ConversionErrorState.Cancelled;
            }


            // The keys are copied first because exit handlers may remove entries while the loop
            // runs. A key whose entry has gone in the meantime is logged as an error.
            foreach (Guid item in Conversions.Keys.ToArray())
            {
                if (Conversions.TryGetValue(item, out var ffmpeg))
                {
                    ffmpeg.Cancel();
                }
                else
                {
                    _log.Error($"Could not find conversion {item}");
                }
            }
        }

        /// <summary>
        /// Guid.Empty is ignored. Only that video's runner is stopped. The token is not cancelled,
        /// and marking the view model is left to the OnCancelled handler wired in ConvertVideo.
        /// </summary>
        public void Cancel(Guid videoGuid)
        {
            if (videoGuid == Guid.Empty)
            {
                return;
            }

            _log.Info($"Cancelling conversion {videoGuid}");

            if (Conversions.TryGetValue(videoGuid, out MyFfmpeg ffmpeg))
            {
                ffmpeg.Cancel();
            }
            else
            {
                _log.Error($"Could not find conversion {videoGuid}");
            }
        }


        /// <summary>
        /// A missing file returns at once. Otherwise up to five attempts are made, with waits of
        /// 100, 50, 25 and 12 ms between them. If all five fail, the exception from the first
        /// attempt is thrown, not the one from the last.
        /// </summary>
        public static void DeleteFile(string fullFilePath)
        {
            if (!File.Exists(fullFilePath))
            {
                return;
            }

            // Resetting the attributes first keeps a read-only flag from making File.Delete fail.
            RemoveFileWriteProtection(fullFilePath);
            Exception ex = null;
            int time = 100;

            for (int i = 1; i <= 5; i++)
            {
                try
                {
                    File.Delete(fullFilePath);
                }
                catch (Exception e)
                {
                    if (ex == null)
                    {
                        ex = e;
                    }

                    if (i < 5)
                    {
                        Thread.Sleep(time);
                        if (time > 10)
                        {
                            time /= 2;
                        }
                        else
                        {
                            time = 10;
                        }
                    }
                    else
                    {
                        throw ex;
                    }

                    continue;
                }

                break;
            }
        }

        /// <summary>
        /// Returns the attributes as they were before the reset. It returns Normal when the file is
        /// missing or the attributes cannot be read or changed; such failures are swallowed.
        /// </summary>
        public static FileAttributes RemoveFileWriteProtection(string fullFilePath)
        {
            if (!File.Exists(fullFilePath))
            {
                return FileAttributes.Normal;
            }

            try
            {
                FileAttributes attributes = File.GetAttributes(fullFilePath);

                File.SetAttributes(fullFilePath, FileAttributes.Normal);
                return attributes;
            }
            catch
            {
            }

            return FileAttributes.Normal;
        }
    }
}
