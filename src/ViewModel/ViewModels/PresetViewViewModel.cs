/*
 * Lists the built-in presets first, each copied into a new Preset with its icon, followed by the
 * favourites read from storage when the view model is built. Favourites are the entries whose
 * IsCustom is set. Every save or delete writes the whole favourite list back to storage. A change
 * of selection is forwarded to each listener. Deleting takes two steps: the command only marks an
 * entry, and CloseDeleteDialog then acts on the answer.
 */
using AbCommons.ViewModels;
using Converter4Video.Model;
using Converter4Video.ViewModel.Commands;
using Converter4Video.ViewModel.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using static Converter4Video.Model.Navigation;

namespace Converter4Video.ViewModel.ViewModels
{
    /// <summary>
    /// The built-in presets, then the favourites, which are kept in a JSON file.
    /// </summary>
    public class PresetViewViewModel : BaseViewModel
    {
        #region Events
        public event EventHandler<NavigationEventArgs> OnNavigate;
        #endregion

        #region Members
        /// <summary>
        /// The order of this table is the order of the built-in entries in Presets.
        /// </summary>
        private static readonly (Model.Formats.Preset, PresetIcon)[] BuiltInPresets =
        {
            (Model.Formats.Preset.AVI, PresetIcon.Film),
            (Model.Formats.Preset.MP4, PresetIcon.Film),
            (Model.Formats.Preset.MPEG, PresetIcon.Film),
            (Model.Formats.Preset.MKV, PresetIcon.Film),
            (Model.Formats.Preset.DVD, PresetIcon.DVD),
            (Model.Formats.Preset.Bluray, PresetIcon.DVD),
            (Model.Formats.Preset.IPhone, PresetIcon.Iphone),
            (Model.Formats.Preset.Android, PresetIcon.Android),
            (Model.Formats.Preset.WindowsPhone, PresetIcon.Windows),
            (Model.Formats.Preset.Web, PresetIcon.Website),
            (Model.Formats.Preset.TV, PresetIcon.TV),
            (Model.Formats.Preset.UHD, PresetIcon.TV),
        };

        /// <summary>
        /// Storage is read once in the constructor and written in full after each change.
        /// </summary>
        private readonly StorageEndpoint<PresetCollectionDTO> _favouriteStorage;
        private readonly IPresetChangedListener[] _presetChangedListeners;
        #endregion

        #region Properties
        public ObservableCollection<PresetItemViewModel> Presets { get; } = new ObservableCollection<PresetItemViewModel>();

        /// <summary>
        /// This builds a new list on each get, in the order of Presets.
        /// </summary>
        public List<Preset> Favourites => Presets.Select(p => p.Preset).Where(p => p.IsCustom).ToList();

        /// <summary>
        /// Null until a preset is picked; each pick is handed to the listeners.
        /// </summary>
        public PresetItemViewModel SelectedPreset
        {
            get { return _selectedPreset; }
            set
            {
                // Listeners run only when SetProperty reports a change, so picking the same entry
                // again does nothing; clearing the selection hands them null.
                if (this.SetProperty(ref _selectedPreset, value))
                {
                    foreach (IPresetChangedListener listener in _presetChangedListeners)
                    {
                        listener.OnPresetChanged(value?.Preset);
                    }
                }
            }
        }
        private PresetItemViewModel _selectedPreset;

        /// <summary>
        /// The favourite whose deletion waits for the Yes/No dialog; null while it is closed.
        /// </summary>
        public PresetItemViewModel FavouriteToDelete
        {
            get { return _favouriteToDelete; }
            set { this.SetProperty(ref _favouriteToDelete, value); }
        }
        private PresetItemViewModel _favouriteToDelete;
        #endregion

        #region Commands
        public ICommand NavigateCommand { get; }
        public ICommand DeleteFavouriteCommand { get; }
        #endregion

        #region Constructor
        public PresetViewViewModel(StorageEndpoint<PresetCollectionDTO> favouriteStorage, params IPresetChangedListener[] presetChangedListeners)
        {
            _favouriteStorage = favouriteStorage;
            _presetChangedListeners = presetChangedListeners;

            foreach ((Model.Formats.Preset p, PresetIcon icon) in BuiltInPresets)
            {
                // Each entry is a new Preset built field by field from the built-in one, carrying
                // the icon from the table.
                Presets.Add(new PresetItemViewModel(new Preset(p.Id, p.PresetName, p.Container, p.PreferedVideoCodec, p.PreferedAudioCodec, p.Resolution, p.AudioBitrate, p.VideoBitrate, p.Framerate, p.AudioChannel, icon)));
            }
            // Favourites follow the built-ins, in the order storage returns them.
            foreach (Preset favourite in _favouriteStorage.Read().Presets)
            {
                Presets.Add(new PresetItemViewModel(favourite));
            }

            NavigateCommand = new RelayCommand(p => OnNavigate?.Invoke(this, new NavigationEventArgs(Nav_Expert)));
            // The parameter has to be a PresetItemViewModel; this only marks it for the dialog and
            // deletes nothing.
            DeleteFavouriteCommand = new RelayCommand(p => FavouriteToDelete = (PresetItemViewModel)p);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Lists the preset as a favourite under the name and writes the favourites; an empty name
        /// saves nothing.
        /// </summary>
        public void SaveFavourite(string name, Preset preset)
        {
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            // The given preset object itself is renamed and given the Custom icon, so the caller's
            // object changes too.
            preset.PresetName = name;
            preset.Icon = PresetIcon.Custom;
            Presets.Add(new PresetItemViewModel(preset));
            // The whole favourite list, now including the new entry, replaces the stored one.
            _favouriteStorage.Write(new PresetCollectionDTO(Favourites));
        }

        /// <summary>
        /// Yes deletes FavouriteToDelete from the list and the file; No or Close keeps it.
        /// </summary>
        public void CloseDeleteDialog(bool delete)
        {
            if (delete)
            {
                // The selection is cleared first, so the listeners receive null before the entry
                // leaves the list.
                if (SelectedPreset == FavouriteToDelete)
                {
                    SelectedPreset = null;
                }
                // Remove drops the first entry equal to the marked one.
                Presets.Remove(FavouriteToDelete);
                _favouriteStorage.Write(new PresetCollectionDTO(Favourites));
            }
            // The mark is cleared on every answer, which closes the dialog.
            FavouriteToDelete = null;
        }
        #endregion
    }
}
