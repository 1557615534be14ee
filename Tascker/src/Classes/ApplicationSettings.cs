using LanteRix.Types;

namespace Tascker.Classes
{
    /// <summary>
    /// Holds runtime settings. ExecutionMode starts at None and SavedSettings starts as a fresh
    /// UserSettings, so both are non-null once built. DatabasePath and SettingsFile stay null until
    /// a caller sets them.
    /// </summary>
    public class ApplicationSettings
    {
        #region Attributes

        /// <summary>
        /// The application's execution mode
        /// </summary>
        public ExecutionMode ExecutionMode
        {
            get;
            set;
        }


        /// <summary>
        /// The application database's file path
        /// </summary>
        public string DatabasePath
        {
            get;
            set;
        }

        /// <summary>
        /// The settings' file path
        /// </summary>
        public string SettingsFile
        {
            get;
            set;
        }


        /// <summary>
        /// The loaded saved settings
        /// </summary>
        public UserSettings SavedSettings
        {
            get;
            set;
        }


        #endregion


        #region Constructors

        public ApplicationSettings()
        {
            // set the execution mode
            this.ExecutionMode = ExecutionMode.None;

            // prepare the saved settings
            this.SavedSettings = new UserSettings();

            return;
        }

        #endregion

    }
}
