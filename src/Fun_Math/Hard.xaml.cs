/*
 * Runs the Hard game page, using a HardGenerator for its problems. On arrival, the game, session
 * results and all-time results are restored from PhoneApplicationService transient state when
 * those keys exist. When they don't, the all-time totals are loaded from isolated-storage settings
 * and UpdateAllTimeResults runs. On leaving, state and totals are saved to both stores, the
 * deleted photo and song lists go from GameModel into settings, and the song stops.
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
    public partial class Hard : PhoneApplicationPage
    {
        public Hard()
        {
            InitializeComponent();
            GameControl.ProblemGenerator = new HardGenerator();
            GameControl.IsCustom = false;
            DataContext = SettingsModel.GetInstance();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // Transient state holds these values only after an earlier departure in the same run
            // or a restore after deactivation.
            if (PhoneApplicationService.Current.State.ContainsKey("HardGameState"))
            {
                GameControl.Model.Data = PhoneApplicationService.Current.State["HardGameState"].ToString();
            }
            if (PhoneApplicationService.Current.State.ContainsKey("HardGameResults"))
            {
                GameControl.Model.SessionResults = PhoneApplicationService.Current.State["HardGameResults"].ToString();
            }
            if( PhoneApplicationService.Current.State.ContainsKey("AllTimeHardResults") )
            {
                GameControl.Model.AllTimeResults = PhoneApplicationService.Current.State["AllTimeHardResults"].ToString();
            }
            else
            {
                // This fallback runs on the first visit of a launch, loading the totals saved by
                // an earlier run.
                GameControl.Model.AllTimeResults = SettingsModel.GetInstance().AllTimeHardResults;
                GameControl.Model.UpdateAllTimeResults();
            }
            GameModel.DeletedPhotoHashCodes = SettingsModel.GetInstance().DeletedPhotoHashCodes;
            GameModel.DeletedSongHashCodes = SettingsModel.GetInstance().DeletedSongHashCodes;
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // The Hard-specific keys keep this page's game apart from the Easy and Advanced pages
            // in the shared dictionary.
            PhoneApplicationService.Current.State["HardGameState"] = GameControl.Model.Data;
            PhoneApplicationService.Current.State["HardGameResults"] = GameControl.Model.SessionResults;
            PhoneApplicationService.Current.State["AllTimeHardResults"] = GameControl.Model.AllTimeResults;
            SettingsModel.GetInstance().AllTimeHardResults = GameControl.Model.AllTimeResults;
            // Through the settings setters, lists over 1000 entries are trimmed in place before
            // saving.
            SettingsModel.GetInstance().DeletedPhotoHashCodes = GameModel.DeletedPhotoHashCodes;
            SettingsModel.GetInstance().DeletedSongHashCodes = GameModel.DeletedSongHashCodes;
        
            GameModel.StopSong();
        }
    }
}
