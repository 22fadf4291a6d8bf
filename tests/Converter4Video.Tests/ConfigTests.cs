/*
 * Checks the preset side of the configuration. It covers built-in presets filling the expert
 * selections and the summary, the expert option lists following the chosen container and audio
 * codec, and favourites being saved, listed, deleted and read back. Several tests call Start twice
 * on one TestFolder, so the second MainViewModel reads what the first one wrote to the data
 * folder. SaveFavourite is also used by ConversionTests and walks the same steps as the UI: expert
 * view, selections, naming dialog, save, close and back.
 */
using Converter4Video.Model;
using Converter4Video.Model.Formats;
using Converter4Video.ViewModel.ViewModels;
using System.IO;
using System.Linq;
using Xunit;
using Preset = Converter4Video.Model.Preset;

namespace Converter4Video.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void ChoosingABuiltInPresetFillsTheExpertSelectionsAndTheSummary()
        {
            using TestFolder folder = new TestFolder();
            MainViewModel vm = folder.Start();
            ExpertConfigViewModel expert = vm.ConfigViewModel.ExpertConfigViewModel;

            TestFolder.SelectPreset(vm, "DVD");

            Assert.Equal(PresetIcon.DVD, vm.ConfigViewModel.PresetViewModel.SelectedPreset.Preset.Icon);
            Assert.Equal("DVD", vm.ConfigViewModel.SummaryViewModel.Preset.PresetName);
            // Assert.Same compares references, so each selection must be the shared instance such
            // as Container.VOB, not an equal copy.
            Assert.Same(Container.VOB, expert.SelectedContainer);
            Assert.Same(VideoCodec.MPEG2, expert.SelectedVideoCodec);
            Assert.Same(AudioCodec.AC3, expert.SelectedAudioCodec);
            Assert.Same(AudioChannel.Stereo, expert.SelectedAudioChannel);
            Assert.Same(Resolution.HD, expert.SelectedResolution);
            Assert.Same(VideoBitrate.AB_3_5M, expert.SelectedVideoBitrate);
            Assert.Same(AudioBitrate.AB_192, expert.SelectedAudioBitrate);
            Assert.Same(Framerate.FP24, expert.SelectedFramerate);
        }

        /// <summary>
        /// With no preset chosen, the expert view must still start from a preset whose parts fit
        /// together: codecs from MP4's lists, a channel from that codec's channels, and AUTO for
        /// the rest.
        /// </summary>
        [Fact]
        public void GoingToTheExpertViewWithNoPresetPrefillsValidDefaults()
        {
            using TestFolder folder = new TestFolder();
            MainViewModel vm = folder.Start();
            ExpertConfigViewModel expert = vm.ConfigViewModel.ExpertConfigViewModel;

            // The preset view's NavigateCommand ignores its null parameter here and switches
            // SelectedNavigationView to the expert view.
            vm.ConfigViewModel.PresetViewModel.NavigateCommand.Execute(null);

            Assert.Equal("ExpertConfigView", vm.ConfigViewModel.SelectedNavigationView);
            // GetSelectedPreset is read after the switch, so it reflects the expert view's
            // selections.
            Preset preset = vm.ConfigViewModel.GetSelectedPreset();
            Assert.Same(Container.MP4, preset.Container);
            Assert.Contains(preset.PreferedVideoCodec, Container.MP4.VideoCodec);
            Assert.Contains(preset.PreferedAudioCodec, Container.MP4.AudioCodec);
            Assert.Contains(preset.AudioChannel, preset.PreferedAudioCodec.Channels);
            Assert.Equal((Resolution.AUTO, VideoBitrate.AUTO, AudioBitrate.AUTO, Framerate.AUTO), (preset.Resolution, preset.VideoBitrate, preset.AudioBitrate, preset.Framerate));

            expert.NavigateCommand.Execute(null);
            Assert.Equal("PresetView", vm.ConfigViewModel.SelectedNavigationView);
        }

        [Fact]
        public void ContainerAndAudioCodecKeepWhatTheNewListHoldsOrTakeItsFirst()
        {
            // Built without a TestFolder, because these selections touch no storage.
            ExpertConfigViewModel expert = new ExpertConfigViewModel();
            expert.SelectedContainer = Container.MP4;
            expert.SelectedVideoCodec = VideoCodec.H264;
            expert.SelectedAudioCodec = AudioCodec.AC3;
            expert.SelectedAudioChannel = AudioChannel.DolbySurround;

            // MKV's lists still hold H264 and AC3, so both are kept, and the audio options become
            // MKV's own list instance.
            expert.SelectedContainer = Container.MKV;
            Assert.Equal((VideoCodec.H264, AudioCodec.AC3), (expert.SelectedVideoCodec, expert.SelectedAudioCodec));
            Assert.Same(Container.MKV.AudioCodec, expert.AudioCodecOptions);

            // AAC does not offer DolbySurround, so the channel has to change, here to Mono.
            expert.SelectedAudioCodec = AudioCodec.AAC;
            Assert.Same(AudioChannel.Mono, expert.SelectedAudioChannel);
            expert.SelectedAudioChannel = AudioChannel.Stereo;
            // MP3 offers Stereo, so a valid channel survives the codec change.
            expert.SelectedAudioCodec = AudioCodec.MP3;
            Assert.Same(AudioChannel.Stereo, expert.SelectedAudioChannel);

            // WEBM holds neither H264 nor AC3, so both selections are replaced, here by VP8 and
            // VORBIS.
            expert.SelectedContainer = Container.WEBM;
            Assert.Equal((VideoCodec.VP8, AudioCodec.VORBIS), (expert.SelectedVideoCodec, expert.SelectedAudioCodec));
            // The channel options are the new codec's Channels list itself.
            Assert.Same(AudioCodec.VORBIS.Channels, expert.AudioChannelOptions);
        }

        [Fact]
        public void ASavedFavouriteIsListedAfterTheBuiltInsAndReadBackAtTheNextStart()
        {
            using TestFolder folder = new TestFolder();
            MainViewModel vm = folder.Start();
            SaveFavourite(vm, "Small MKV", Container.MKV, AudioCodec.OPUS);

            // A second start over the same folder reads the favourite back from disk.
            ConfigViewModel config = folder.Start().ConfigViewModel;
            PresetViewViewModel presets = config.PresetViewModel;

            // The 13 entries are the built-in presets plus the one saved favourite, which comes
            // last.
            Assert.Equal(13, presets.Presets.Count);
            Preset favourite = presets.Presets.Last().Preset;
            Assert.Equal(("Small MKV", PresetIcon.Custom, true), (favourite.PresetName, favourite.Icon, favourite.IsCustom));
            // Names are compared here rather than with Assert.Same, since the favourite has been
            // through a file.
            Assert.Equal(("MKV", "Opus"), (favourite.Container.Name, favourite.PreferedAudioCodec.Codec));
            // Settings the expert view left at AUTO stay AUTO after the round trip.
            Assert.True(favourite.Framerate == Framerate.AUTO && favourite.Resolution == Resolution.AUTO);

            // The expert combo boxes find the read-back container and audio codec among their options.
            presets.SelectedPreset = presets.Presets.Last();
            Assert.Contains(config.ExpertConfigViewModel.SelectedContainer, config.ExpertConfigViewModel.ContainerOptions);
            Assert.Contains(config.ExpertConfigViewModel.SelectedAudioCodec, Container.MKV.AudioCodec);
        }

        [Fact]
        public void AnEmptyNameSavesNothing()
        {
            using TestFolder folder = new TestFolder();
            MainViewModel vm = folder.Start();

            // The empty name must be refused before anything is stored.
            SaveFavourite(vm, "", Container.MKV, AudioCodec.OPUS);

            Assert.Empty(vm.ConfigViewModel.PresetViewModel.Favourites);
            // Not even an empty favourites.json may be written.
            Assert.False(File.Exists(Path.Combine(folder.Data, "favourites.json")));
        }

        [Fact]
        public void DeletingAFavouriteAsksFirstAndOnlyYesRemovesIt()
        {
            using TestFolder folder = new TestFolder();
            MainViewModel vm = folder.Start();
            PresetViewViewModel presets = vm.ConfigViewModel.PresetViewModel;
            // Two favourites are saved so that deleting one can be seen to leave the other.
            SaveFavourite(vm, "One", Container.MKV, AudioCodec.OPUS);
            SaveFavourite(vm, "Two", Container.MP4, AudioCodec.AAC);
            PresetItemViewModel one = presets.Presets.Single(p => p.Preset.PresetName == "One");
            // Selecting the favourite first lets the test check that deletion clears the
            // selection.
            presets.SelectedPreset = one;

            // Executing the command only records FavouriteToDelete for the confirmation dialog;
            // nothing is removed yet.
            presets.DeleteFavouriteCommand.Execute(one);
            Assert.Same(one, presets.FavouriteToDelete);
            // Answering no clears the pending favourite and keeps both.
            presets.CloseDeleteDialog(false);
            Assert.Null(presets.FavouriteToDelete);
            Assert.Equal(2, presets.Favourites.Count);

            presets.DeleteFavouriteCommand.Execute(one);
            // Answering yes removes it, clears SelectedPreset and rewrites the file, which a fresh
            // start shows.
            presets.CloseDeleteDialog(true);
            Assert.Null(presets.SelectedPreset);
            Assert.Equal(new[] { "Two" }, presets.Favourites.Select(p => p.PresetName));
            Assert.Equal(new[] { "Two" }, folder.Start().ConfigViewModel.PresetViewModel.Favourites.Select(p => p.PresetName));
        }

        [Fact]
        public void StorageGivesAnEmptyCollectionForAMissingOrBrokenFile()
        {
            using TestFolder folder = new TestFolder();
            // The data folder does not exist yet, so the first Read covers a missing folder as
            // well as a missing file.
            StorageEndpoint<PresetCollectionDTO> storage = new StorageEndpoint<PresetCollectionDTO>(null, folder.Data, "favourites.json");

            Assert.Empty(storage.Read().Presets);
            Directory.CreateDirectory(folder.Data);
            // Malformed JSON must also give an empty collection rather than an exception.
            File.WriteAllText(Path.Combine(folder.Data, "favourites.json"), "{ broken");
            Assert.Empty(storage.Read().Presets);
        }

        /// <summary>
        /// What the expert view and MainWindow's name dialog do.
        /// </summary>
        internal static void SaveFavourite(MainViewModel vm, string name, Container container, AudioCodec audioCodec)
        {
            ExpertConfigViewModel expert = vm.ConfigViewModel.ExpertConfigViewModel;
            // Starts from the preset view and moves to the expert view, whose selections make up
            // the favourite.
            vm.ConfigViewModel.PresetViewModel.NavigateCommand.Execute(null);
            expert.SelectedContainer = container;
            expert.SelectedAudioCodec = audioCodec;
            // Opens the naming step as the expert view's button would; the save below needs
            // IsNamingFavourite set.
            expert.NameFavouriteCommand.Execute(null);
            Assert.True(expert.IsNamingFavourite);
            // The name stands for what the user types into the dialog, and the preset is built
            // from the expert selections.
            vm.ConfigViewModel.PresetViewModel.SaveFavourite(name, new Preset(expert));
            expert.IsNamingFavourite = false;
            // Returns to the preset view so that a following call starts from the same place.
            expert.NavigateCommand.Execute(null);
        }
    }
}
