/*
 * Code-behind for the main window: two dialog-close handlers pass each dialog's result to the
 * preset view model, reached through the window's DataContext, which App sets to a MainViewModel
 * before showing the window.
 */
using Converter4Video.Model;
using Converter4Video.View.Controls;
using Converter4Video.ViewModel.ViewModels;
using System;
using System.Windows;

namespace Converter4Video.View
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The cast fails at use unless DataContext holds a MainViewModel, so neither handler works
        /// before it is set.
        /// </summary>
        private MainViewModel ViewModel => (MainViewModel)DataContext;

        /// <summary>
        /// Save keeps the expert settings as a favourite under the typed name.
        /// </summary>
        private void NameDialog_OnDialogClose(object sender, EventArgs e)
        {
            NameDialogControl dialog = (NameDialogControl)sender;
            ExpertConfigViewModel expertConfigViewModel = ViewModel.ConfigViewModel.ExpertConfigViewModel;
            if (dialog.Result == System.Windows.Forms.DialogResult.OK)
            {
                ViewModel.ConfigViewModel.PresetViewModel.SaveFavourite(dialog.FavoriteName, new Preset(expertConfigViewModel));
            }
            // Runs for every result, not only OK, so cancelling the dialog also ends the naming
            // state.
            expertConfigViewModel.IsNamingFavourite = false;
        }

        /// <summary>
        /// Yes deletes the favourite; No and Close keep it.
        /// </summary>
        private void DeleteDialog_OnDialogClose(object sender, EventArgs e)
        {
            ViewModel.ConfigViewModel.PresetViewModel.CloseDeleteDialog(((YesNoDialog)sender).Result == System.Windows.Forms.DialogResult.Yes);
        }
    }
}
