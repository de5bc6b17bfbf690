/*
 * Runs the Easy game page with an EasyGenerator and restores or saves its game as the user
 * navigates. On arrival, the current game and session results come back from
 * PhoneApplicationService state when present. All-time results come from that state or, failing
 * that, from isolated-storage settings, after which UpdateAllTimeResults runs. On leaving,
 * everything is written back: transient state for a resumed session, settings for the totals and
 * the deleted photo and song hash lists. Any playing song is then stopped.
 */
using MathOps;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework.Media;
using Microsoft.Devices;
using System.Windows.Navigation;

using System.Windows;
using System.Windows.Media.Animation;

namespace Fun_Math
{
    public partial class Easy : PhoneApplicationPage
    {
        public Easy()
        {
            InitializeComponent();
            GameControl.ProblemGenerator = new EasyGenerator();
            GameControl.IsCustom = false;
            // Bindings on this page read SettingsModel, so colours, title and toggles follow the
            // shared singleton.
            DataContext = SettingsModel.GetInstance();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);


            // Each key is read only if present, so a first visit keeps whatever the game model
            // already holds.
            if (PhoneApplicationService.Current.State.ContainsKey("EasyGameState"))
            {
                GameControl.Model.Data = PhoneApplicationService.Current.State["EasyGameState"].ToString();
            }
            if (PhoneApplicationService.Current.State.ContainsKey("EasyGameResults"))
            {
                GameControl.Model.SessionResults = PhoneApplicationService.Current.State["EasyGameResults"].ToString();
            }
            if (PhoneApplicationService.Current.State.ContainsKey("AllTimeEasyResults"))
            {
                GameControl.Model.AllTimeResults = PhoneApplicationService.Current.State["AllTimeEasyResults"].ToString();
            }
            else
            {
                GameControl.Model.AllTimeResults = SettingsModel.GetInstance().AllTimeEasyResults;
                GameControl.Model.UpdateAllTimeResults();
            }
            // The static hash-code lists are refreshed from settings on each arrival, so the game
            // model starts from the saved lists.
            GameModel.DeletedPhotoHashCodes = SettingsModel.GetInstance().DeletedPhotoHashCodes;
            GameModel.DeletedSongHashCodes = SettingsModel.GetInstance().DeletedSongHashCodes;
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // Keys are Easy-specific, so the Easy, Hard and Advanced pages keep separate games in
            // the same State dictionary.
            PhoneApplicationService.Current.State["EasyGameState"] = GameControl.Model.Data;
            PhoneApplicationService.Current.State["EasyGameResults"] = GameControl.Model.SessionResults;
            PhoneApplicationService.Current.State["AllTimeEasyResults"] = GameControl.Model.AllTimeResults;

            // The Easy total goes to isolated storage, and the settings setter saves it only when
            // the text differs.
            SettingsModel.GetInstance().AllTimeEasyResults = GameControl.Model.AllTimeResults;
            SettingsModel.GetInstance().DeletedPhotoHashCodes = GameModel.DeletedPhotoHashCodes;
            SettingsModel.GetInstance().DeletedSongHashCodes = GameModel.DeletedSongHashCodes;
            // Assigning the same list again triggers another store and save, since
            // AddOrUpdateValue always counts a list as changed.
            SettingsModel.GetInstance().DeletedPhotoHashCodes = GameModel.DeletedPhotoHashCodes;
            GameModel.StopSong();
        }
    }
}
