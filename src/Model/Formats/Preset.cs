/*
 * Holds a fixed catalogue of conversion presets, each pairing a numeric id and display name with a
 * container, preferred video and audio codecs, resolution, audio and video bitrates, frame rate
 * and channel layout. The static readonly instances are built once when the class is first used
 * and are shared by every caller. All properties except PresetName have private setters, so after
 * construction only the name can change, and renaming a shared preset affects every user of it.
 */
namespace Converter4Video.Model.Formats {
    public class Preset {
        public string PresetName { get; set; }
        /// <summary>
        /// Set only by the constructor; the shared presets use each id from 0 to 11 once, but not
        /// in declaration order (MKV, id 3, comes after DVD, id 4), so code that relies on ids
        /// should not assume declaration order.
        /// </summary>
        public int Id { get; private set; }
        public Container Container { get; private set; }
        public VideoCodec PreferedVideoCodec { get; private set; }
        public AudioCodec PreferedAudioCodec { get; private set; }
        public Resolution Resolution { get; private set; }
        public AudioBitrate AudioBitrate { get; private set; }
        public VideoBitrate VideoBitrate { get; private set; }
        public Framerate Framerate { get; private set; }
        public AudioChannel AudioChannel { get; private set; }

        /// <summary>
        /// Each argument is stored exactly as passed, with no validation.
        /// </summary>
        public Preset(int id, string name, Container videoContainer, VideoCodec preferedVCodec, AudioCodec preferedAudioCodec, Resolution resolution, AudioBitrate audioBitrate, VideoBitrate videoBitrate, Framerate frameRate, AudioChannel channel) {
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
        }

        /// <summary>
        /// The first three presets leave resolution, both bitrates and frame rate at AUTO and
        /// differ mainly in container and video codec.
        /// </summary>
        public static readonly Preset AVI = new Preset(0, "AVI", Container.AVI, VideoCodec.H264, AudioCodec.MP3, Resolution.AUTO, AudioBitrate.AUTO, VideoBitrate.AUTO, Framerate.AUTO, AudioChannel.Stereo);
        public static readonly Preset MP4 = new Preset(1, "MP4", Container.MP4, VideoCodec.H264, AudioCodec.MP3, Resolution.AUTO, AudioBitrate.AUTO, VideoBitrate.AUTO, Framerate.AUTO, AudioChannel.Stereo);
        public static readonly Preset MPEG = new Preset(2, "MPEG", Container.MPEG, VideoCodec.MPEG2, AudioCodec.MP3, Resolution.AUTO, AudioBitrate.AUTO, VideoBitrate.AUTO, Framerate.AUTO, AudioChannel.Stereo);
        public static readonly Preset DVD = new Preset(4, "DVD", Container.VOB, VideoCodec.MPEG2, AudioCodec.AC3, Resolution.HD, AudioBitrate.AB_192, VideoBitrate.AB_3_5M, Framerate.FP24, AudioChannel.Stereo);
        /// <summary>
        /// MKV differs from the AVI and MP4 presets only in container and a fixed video bitrate.
        /// </summary>
        public static readonly Preset MKV = new Preset(3, "MKV", Container.MKV, VideoCodec.H264, AudioCodec.MP3, Resolution.AUTO, AudioBitrate.AUTO, VideoBitrate.AB_2_5M, Framerate.AUTO, AudioChannel.Stereo);
        public static readonly Preset Bluray = new Preset(5, "Bluray", Container.M2TS, VideoCodec.H264, AudioCodec.AC3, Resolution.HD, AudioBitrate.AB_640, VideoBitrate.AB_15M, Framerate.FP24, AudioChannel.DolbyDigital);
        /// <summary>
        /// UHD has the highest id, 11, even though it is declared between Bluray and IPhone, and it
        /// is the only preset that uses H265.
        /// </summary>
        public static readonly Preset UHD = new Preset(11, "UHD", Container.MP4, VideoCodec.H265, AudioCodec.AC3, Resolution.UHD4K, AudioBitrate.AB_640, VideoBitrate.AB_24M, Framerate.FP24, AudioChannel.DolbySurround);
        /// <summary>
        /// The iOS, Android and Windows Phone presets have identical settings and differ only in id
        /// and name, so a search by settings cannot tell them apart.
        /// </summary>
        public static readonly Preset IPhone = new Preset(6, "iOS", Container.MP4, VideoCodec.H264, AudioCodec.AAC, Resolution.HD, AudioBitrate.AB_128, VideoBitrate.AB_1M, Framerate.FP25, AudioChannel.Stereo);
        public static readonly Preset Android = new Preset(7, "Android", Container.MP4, VideoCodec.H264, AudioCodec.AAC, Resolution.HD, AudioBitrate.AB_128, VideoBitrate.AB_1M, Framerate.FP25, AudioChannel.Stereo);
        public static readonly Preset WindowsPhone = new Preset(8, "Windows Phone", Container.MP4, VideoCodec.H264, AudioCodec.AAC, Resolution.HD, AudioBitrate.AB_128, VideoBitrate.AB_1M, Framerate.FP25, AudioChannel.Stereo);
        public static readonly Preset Web = new Preset(9, "Web Video", Container.MP4, VideoCodec.H264, AudioCodec.AAC, Resolution.LD360, AudioBitrate.AB_128, VideoBitrate.AB_750, Framerate.FP25, AudioChannel.Stereo);
        public static readonly Preset TV = new Preset(10, "TV", Container.MP4, VideoCodec.H264, AudioCodec.AAC, Resolution.FULLHD, AudioBitrate.AB_128, VideoBitrate.AB_4_5M, Framerate.FP24, AudioChannel.Stereo);
    }
}
