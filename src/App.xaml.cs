using Converter4Video.View;
using Converter4Video.ViewModel.ViewModels;
using System;
using System.IO;
using System.Windows;

namespace Converter4Video
{
    public partial class App : Application
    {
        /// <summary>
        /// Favourites and logs go to the user's application data, converted videos to the user's
        /// Videos folder.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            string dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Converter4Video");
            string outputFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
            new MainWindow { DataContext = new MainViewModel(dataFolder, outputFolder) }.Show();
        }
    }
}
