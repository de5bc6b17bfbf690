/*
 * Restores and saves the custom game's state around page navigation. On arrival it reloads the
 * game model's data string from the phone's transient application state, if an earlier departure
 * saved one, and copies the deleted photo and song hash codes from settings into GameModel. On
 * departure it writes those same values back and stops the song, so each visit picks up where the
 * last one left off.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Xna.Framework.Media;
using MathOps;
using Microsoft.Phone;
using Microsoft.Phone.Shell;
using System.Windows.Navigation;

namespace Fun_Math
{
    public partial class Custom : PhoneApplicationPage
    {
        public Custom()
        {
            InitializeComponent();
            GameControl.IsCustom = true;
            // The page binds to the shared settings instance, so its controls read and write the
            // same values as the settings page.
            DataContext = SettingsModel.GetInstance();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {

            base.OnNavigatedTo(e);
            // The "CustomData" key exists only after OnNavigatedFrom has run once in this session,
            // so the first visit keeps the model's default data.
            if (PhoneApplicationService.Current.State.ContainsKey("CustomData"))
            {
                GameControl.Model.Data = PhoneApplicationService.Current.State["CustomData"].ToString();
            }

            GameModel.DeletedPhotoHashCodes = SettingsModel.GetInstance().DeletedPhotoHashCodes;
            GameModel.DeletedSongHashCodes = SettingsModel.GetInstance().DeletedSongHashCodes;
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // Saved under the same key that OnNavigatedTo reads.
            PhoneApplicationService.Current.State["CustomData"] = GameControl.Model.Data;
            SettingsModel.GetInstance().DeletedPhotoHashCodes = GameModel.DeletedPhotoHashCodes;
            SettingsModel.GetInstance().DeletedSongHashCodes = GameModel.DeletedSongHashCodes;
            GameModel.StopSong();
        }
    }
}
