namespace Fun_Math
{
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Navigation;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;
    using MathOps;

    public partial class App : Application
    {
        /// <summary>
        /// Created once on first use and then kept, so every start and stop acts on the same timer.
        /// </summary>
        private XNAFrameworkDispatcherService _xnaDispatcherService;

        /// <summary>
        /// The constructor starts the service for a fresh launch and Application_Activated restarts
        /// it, since Activated does not fire on first launch.
        /// </summary>
        private XNAFrameworkDispatcherService XNADispatcherService
        {
            get
            {
                if (_xnaDispatcherService == null)
                    _xnaDispatcherService = new XNAFrameworkDispatcherService();
                return _xnaDispatcherService;
            }
        }

        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// Constructor for the Application object.
        /// </summary>
        public App()
        {
            // Global handler for uncaught exceptions. 
            UnhandledException += Application_UnhandledException;

            // Show the frame rate counter while debugging
            if (Debugger.IsAttached)
            {
                // Display the current frame rate counters
                Application.Current.Host.Settings.EnableFrameRateCounter = true;
            }
            InitializeComponent();

            // Phone-specific initialization
            InitializePhoneApplication();

            // Start the XNA framework dispatcher
            ((IApplicationService)XNADispatcherService).StartService(null);
        }

        // Code to execute when the application is launching (eg, from Start)
        // This code will not execute when the application is reactivated
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        // Code to execute when the application is activated (brought to foreground)
        // This code will not execute when the application is first launched
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            // Restart the XNA framework dispatcher
            ((IApplicationService)XNADispatcherService).StartService(null);
        }

        // Code to execute when the application is deactivated (sent to background)
        // This code will not execute when the application is closing
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
            // Stop the XNA framework dispatcher
            ((IApplicationService)XNADispatcherService).StopService();
        }

        // Code to execute when the application is closing (eg, user hit Back)
        // This code will not execute when the application is deactivated
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // A navigation has failed; break into the debugger
                Debugger.Break();
            }
        }

        // Code to execute on Unhandled Exceptions
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // e.Handled is left false, so outside the debugger the runtime still ends the app.
            if (Debugger.IsAttached)
            {
                // An unhandled exception has occurred; break into the debugger
                Debugger.Break();
            }
        }

        #region Phone application initialization

        // Avoid double-initialization
        private bool phoneApplicationInitialized;

        private void InitializePhoneApplication()
        {
            // Keeps the frame and its handlers from being created twice.
            if (phoneApplicationInitialized)
                return;

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Handle navigation failures
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;


            // Ensure we don't initialize again
            phoneApplicationInitialized = true;


            // Visible under the dark theme. It is recorded here, before the first page is created,
            // so pages can read IsDarkTheme.
            var visiblity = (Visibility) Current.Resources["PhoneDarkThemeVisibility"];

            SettingsModel.GetInstance().IsDarkTheme = visiblity == Visibility.Visible;
        }

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Set the root visual to allow the application to render
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
