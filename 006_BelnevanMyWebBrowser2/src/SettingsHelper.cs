/*
 * Provides one lazily created settings object whose values are fixed: the getters return
 * constants, the setters discard what they receive and Save does nothing.
 */
using Belnevan.IECore;
using System.Windows.Forms;

namespace Belnevan.MyWebBrowser2
{
    internal class SettingsHelper
    {
        private static object _lockObject = new object();
        private static SettingsHelper _instance;

        private SettingsHelper()
        {
        }

        /// <summary>
        /// Current Settings.
        /// </summary>
        public static SettingsHelper Current
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both passed the outer test from each
                // creating one.
                if (_instance == null)
                {
                    lock (_lockObject)
                    {
                        if (_instance == null)
                            _instance = new SettingsHelper();
                    }
                }
                return _instance;
            }
        }
     
        /// <summary>Gets or sets the PopupBlocker FilterLevel</summary>
        public PopupBlockerFilterLevel FilterLevel
        {
            // Always Low, so assigning a level changes nothing.
            get { return PopupBlockerFilterLevel.Low; }
            set
            {
            }
        }

        /// <summary>Show scripterrors in an errordialog</summary>
        public bool ShowScriptErrors
        {
            // Always false, so setting this has no effect on script-error reporting.
            get { return false; }
            set
            {
            }
        }

        public void Save()
        {
        }
    }

}
