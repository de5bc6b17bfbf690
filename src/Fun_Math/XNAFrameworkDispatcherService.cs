/*
 * Keeps the XNA framework dispatcher serviced inside a Silverlight phone app by calling
 * FrameworkDispatcher.Update on a DispatcherTimer. StartService and StopService only start and
 * stop that timer, so the app can pause updates while in the background and resume them later on
 * the same instance.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Xna.Framework;

namespace Fun_Math
{
    public class XNAFrameworkDispatcherService : IApplicationService
    {
        private readonly DispatcherTimer _frameworkDispatcherTimer;

        public XNAFrameworkDispatcherService()
        {
            _frameworkDispatcherTimer = new DispatcherTimer();
            // At 100 ns per tick, 333,333 ticks is about 33.3 ms, or roughly 30 updates per
            // second.
            _frameworkDispatcherTimer.Interval = TimeSpan.FromTicks(333333);
            _frameworkDispatcherTimer.Tick +=
                FrameworkDispatcherTimerTick;

            // One update runs at construction, so the dispatcher is serviced before the timer's
            // first tick.
            FrameworkDispatcher.Update();
        }

        private static void FrameworkDispatcherTimerTick(object sender,
                                                         EventArgs e)
        {
            FrameworkDispatcher.Update();
        }

        #region IApplicationService Members

        void IApplicationService.StartService(ApplicationServiceContext context)
        {
            _frameworkDispatcherTimer.Start();
        }

        void IApplicationService.StopService()
        {
            _frameworkDispatcherTimer.Stop();
        }

        #endregion
    }
}
