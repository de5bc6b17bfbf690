/*
 * Main menu page. Each button handler delegates navigation to a MenuCommands instance bound to
 * this page, and the review button opens the store's review task for the app.
 */
namespace MathOps
{
    using System.Windows;
    using System.Windows.Controls;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;
    using Microsoft.Phone.Tasks;

    public partial class MainPage : PhoneApplicationPage
    {
        public MainPage()
        {
            // MenuCommands only stores the page here; the page's NavigationService is used later,
            // when a button is tapped, so creating it before InitializeComponent works.
            this.MenuCommands = new MenuCommands(this);
            InitializeComponent();
        }

        private MenuCommands MenuCommands
        {
            get;
            set;
        }

        private void EasyClick(object sender, RoutedEventArgs e)
        {
            MenuCommands.Easy();
        }

        private void HardClick(object sender, RoutedEventArgs e)
        {
            MenuCommands.Hard();
        }

        private void AdvancedClick(object sender, RoutedEventArgs e)
        {
            MenuCommands.Advanced();
        }

        private void CustomClick(object sender, RoutedEventArgs e)
        {
            MenuCommands.Custom();
        }

        private void SettingsClick(object sender, RoutedEventArgs e)
        {
            MenuCommands.Settings();
        }

        private void HelpClick(object sender, RoutedEventArgs e)
        {
            MenuCommands.Help();
        }

        private void ReviewAndComments(object sender, RoutedEventArgs e)
        {
            // MarketplaceReviewTask opens the Windows Phone Store review page for this app.
            var task = new MarketplaceReviewTask();
            task.Show();
        }
    }
}
