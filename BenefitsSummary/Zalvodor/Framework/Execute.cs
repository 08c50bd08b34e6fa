using System;
using System.Windows.Threading;

namespace Zalvodor.Framework
{
    /// <summary>
    /// Runs actions on the UI thread.
    /// </summary>
    public static class Execute
    {
        private static Dispatcher _dispatcher;

        /// <summary>
        /// Keeps the dispatcher of the calling (UI) thread.
        /// </summary>
        public static void InitializeWithDispatcher()
        {
            _dispatcher = Dispatcher.CurrentDispatcher;
        }

        /// <summary>
        /// A null action does nothing. Without a dispatcher, or on its thread, the action runs at
        /// once; otherwise it runs on the dispatcher's thread and this waits for it.
        /// </summary>
        public static void OnUIThread(Action action)
        {
            if (action == null)
            {
                return;
            }
            if (_dispatcher == null || _dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                _dispatcher.Invoke(DispatcherPriority.Normal, action);
            }
        }
    }
}
