/*
 * Holds the user's preferences for the application in plain get/set properties, each backed by its
 * own field. The constructor fills in the defaults a new user starts with.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Tascker.Classes
{
    public class UserSettings
    {
        private bool _enableAutoSave;
        private short _autoSaveFrequency;
        private bool _enableHideOnMinimize;
        private bool _useLastWorkDayAsTemplate;
        private bool _confirmApplicationEnd;
        private FlowDirection _clocksFlowDirection;
        private Size _mainWindowSize;
        
        /// <summary>
        /// Defaults: auto-save off with a frequency of 0, hide on minimize on, the previous workday
        /// used as a template, no confirmation on exit, clocks flowing left to right, and a 594 by
        /// 402 main window.
        /// </summary>
        public UserSettings()
        {
            EnableAutoSave = false;
            AutoSaveFrequency = 0;
            HideOnMinimize = true;
            UseLastWorkDayAsTemplate = true;
            ConfirmApplicationEnd = false;
            ClocksFlowDirection = FlowDirection.LeftToRight;
            MainWindowSize = new Size(594, 402);
        }

        public bool EnableAutoSave
        {
            get { return _enableAutoSave; }
            set { _enableAutoSave = value; }
        }

        public short AutoSaveFrequency
        {
            get { return _autoSaveFrequency; }
            set { _autoSaveFrequency = value; }
        }

        /// <summary>
        /// Backed by _enableHideOnMinimize, whose name differs from the property's.
        /// </summary>
        public bool HideOnMinimize
        {
            get { return _enableHideOnMinimize; }
            set { _enableHideOnMinimize = value; }
        }

        public bool UseLastWorkDayAsTemplate
        {
            get { return _useLastWorkDayAsTemplate; }
            set { _useLastWorkDayAsTemplate = value; }
        }

        public bool ConfirmApplicationEnd
        {
            get { return _confirmApplicationEnd; }
            set { _confirmApplicationEnd = value; }
        }

        public FlowDirection ClocksFlowDirection
        {
            get { return _clocksFlowDirection; }
            set { _clocksFlowDirection = value; }
        }

        public Size MainWindowSize
        {
            get { return _mainWindowSize; }
            set { _mainWindowSize = value; }
        }
    }
}
