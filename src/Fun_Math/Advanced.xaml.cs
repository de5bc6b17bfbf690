/*
 * Runs the Advanced game page and keeps its game across navigation. The constructor gives the game
 * control an AdvancedGenerator and binds the page to the shared settings. On arrival, the current
 * game, session results and all-time results come back from the phone's transient state, which
 * survives deactivation but not a new launch; all-time results fall back to isolated-storage
 * settings. On leaving, the same values go back to both stores, the deleted photo and song lists
 * move from the static GameModel fields into settings, and the song stops.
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
    public partial class Advanced : PhoneApplicationPage
    {
        public Advanced()
        {
            InitializeComponent();
            GameControl.ProblemGenerator = new AdvancedGenerator();
            GameControl.IsCustom = false;
            DataContext = SettingsModel.GetInstance();


        }


        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            if (PhoneApplicationService.Current.State.ContainsKey("AdvancedGameState"))
            {
                GameControl.Model.Data = PhoneApplicationService.Current.State["AdvancedGameState"].ToString();
            }
            if (PhoneApplicationService.Current.State.ContainsKey("AdvancedGameResults"))
            {
                GameControl.Model.SessionResults = PhoneApplicationService.Current.State["AdvancedGameResults"].ToString();
            }
            if (PhoneApplicationService.Current.State.ContainsKey("AllTimeAdvancedResults"))
            {
                GameControl.Model.AllTimeResults = PhoneApplicationService.Current.State["AllTimeAdvancedResults"].ToString();
            }
            else
            {
                // With no transient entry, the all-time totals come from isolated storage and
                // UpdateAllTimeResults runs on them; the transient branch skips that call.
                GameControl.Model.AllTimeResults = SettingsModel.GetInstance().AllTimeAdvancedResults;
                GameControl.Model.UpdateAllTimeResults();
            }
            
            GameModel.DeletedPhotoHashCodes = SettingsModel.GetInstance().DeletedPhotoHashCodes;
            GameModel.DeletedSongHashCodes = SettingsModel.GetInstance().DeletedSongHashCodes;
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // These State keys must match the ones read in OnNavigatedTo, or a resumed page starts
            // empty.
            PhoneApplicationService.Current.State["AdvancedGameState"] = GameControl.Model.Data;
            PhoneApplicationService.Current.State["AdvancedGameResults"] = GameControl.Model.SessionResults;
            PhoneApplicationService.Current.State["AllTimeAdvancedResults"] = GameControl.Model.AllTimeResults;
            
            // Writing the totals to settings as well keeps them after the app is closed, when
            // transient state is lost.
            SettingsModel.GetInstance().AllTimeAdvancedResults = GameControl.Model.AllTimeResults;
            SettingsModel.GetInstance().DeletedPhotoHashCodes = GameModel.DeletedPhotoHashCodes;
            SettingsModel.GetInstance().DeletedSongHashCodes = GameModel.DeletedSongHashCodes;
        
            GameModel.StopSong();
        }
    }
}
