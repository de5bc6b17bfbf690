/*
 * Navigates the given phone page to other app pages by relative XAML URI, with one method per
 * destination. Every call goes through the page's NavigationService, so the calls work only once
 * the page has been navigated to and that service is set.
 */
namespace MathOps
{
    using System;
    using Microsoft.Phone.Controls;

    public class MenuCommands
    {
        /// <summary>
        /// The page is kept for the object's lifetime and supplies the NavigationService used by
        /// every method.
        /// </summary>
        public MenuCommands(PhoneApplicationPage phoneApplicationPage)
        {
            this.ApplicationPage = phoneApplicationPage;
        }

        private PhoneApplicationPage ApplicationPage
        {
            get;
            set;
        }

        public void Easy()
        {
            ApplicationPage.NavigationService.Navigate(
                                  new Uri("/Easy.xaml", UriKind.Relative));
        }

        public void Hard()
        {
            ApplicationPage.NavigationService.Navigate(
                  new Uri("/Hard.xaml", UriKind.Relative));
        }

        public void Advanced()
        {
            ApplicationPage.NavigationService.Navigate(
                  new Uri("/Advanced.xaml", UriKind.Relative));
        }

        public void Custom()
        {
            ApplicationPage.NavigationService.Navigate(
                  new Uri("/Custom.xaml", UriKind.Relative));
        }

        /// <summary>
        /// This navigates forward to MainPage.xaml rather than going back, so the menu is pushed
        /// onto the back stack again.
        /// </summary>
        public void Main()
        {
            ApplicationPage.NavigationService.Navigate(
                  new Uri("/MainPage.xaml", UriKind.Relative));
        }

        public void Settings()
        {
            ApplicationPage.NavigationService.Navigate(
                  new Uri("/SettingsPage.xaml", UriKind.Relative));
        }

        public void Help()
        {
            ApplicationPage.NavigationService.Navigate(
                  new Uri("/HelpPage.xaml", UriKind.Relative));
        }
    }
}
