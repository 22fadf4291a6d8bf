/*
 * Holds one conversion recipe: id and name, container, preferred codecs, resolution, audio and
 * video bitrates, frame rate, channel layout, icon, and a flag marking user-made presets.
 * ConversionSettings reads these values to build the ffmpeg command. The full constructor sets
 * every member. The expert constructor copies only the format selections from the expert view
 * model and marks the preset as custom. The parameterless constructor leaves everything at its
 * default, for code that fills in the properties afterwards.
 */
using Converter4Video.Model.Formats;
using Converter4Video.ViewModel.ViewModels;

namespace Converter4Video.Model
{
    public class Preset
    {
        public string PresetName { get; set; }
        public bool IsCustom { get; set; }

        public int Id { get; set; }

        public Container Container { get; set; }
        public VideoCodec PreferedVideoCodec { get; set; }
        public AudioCodec PreferedAudioCodec { get; set; }
        public Resolution Resolution { get; set; }
        public AudioBitrate AudioBitrate { get; set; }
        public VideoBitrate VideoBitrate { get; set; }
        public Framerate Framerate { get; set; }
        public AudioChannel AudioChannel { get; set; }

        public PresetIcon Icon { get; set; }

        /// <summary>
        /// isCustom defaults to false, so a preset built here counts as built-in unless the caller
        /// says otherwise.
        /// </summary>
        public Preset(int id, string name, Container videoContainer, VideoCodec preferedVCodec, AudioCodec preferedAudioCodec, Resolution resolution, AudioBitrate audioBitrate, VideoBitrate videoBitrate, Framerate frameRate, AudioChannel channel, PresetIcon icon, bool isCustom = false)
        {
            Id = id;
            PresetName = name;
            Container = videoContainer;
            PreferedVideoCodec = preferedVCodec;
            PreferedAudioCodec = preferedAudioCodec;
            Resolution = resolution;
            AudioBitrate = audioBitrate;
            VideoBitrate = videoBitrate;

            Framerate = frameRate;
            AudioChannel = channel;

            Icon = icon;
            IsCustom = isCustom;
        }

        /// <summary>
        /// A preset built this way keeps Id at 0 and leaves PresetName and Icon null. Only the
        /// eight format selections and the custom flag are set.
        /// </summary>
        public Preset(ExpertConfigViewModel expertConfigViewModel)
        {
            Container = expertConfigViewModel.SelectedContainer;
            PreferedVideoCodec = expertConfigViewModel.SelectedVideoCodec;
            PreferedAudioCodec = expertConfigViewModel.SelectedAudioCodec;
            Resolution = expertConfigViewModel.SelectedResolution;
            AudioBitrate = expertConfigViewModel.SelectedAudioBitrate;
            VideoBitrate = expertConfigViewModel.SelectedVideoBitrate;
            Framerate = expertConfigViewModel.SelectedFramerate;
            AudioChannel = expertConfigViewModel.SelectedAudioChannel;

            IsCustom = true;
        }

        public Preset()
        {

        }
    }
}
