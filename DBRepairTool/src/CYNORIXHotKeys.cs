/*
 * Maps Ctrl+Shift key chords to user actions and limits each chord to a set of screens. The
 * constructor fills two dictionaries keyed by the same Keys value: one holds the action and one
 * holds the allowed screens. Supported consults both maps, while GetAction reads only the action
 * map, so a caller tests Supported first and then fetches the action.
 */
namespace DBRepairTool
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// The keys for the actions that no button sends, and the screens each key works on (null:
    /// every screen).
    /// </summary>
    class CYNORIXHotKeys
    {
        /// <summary>
        /// Used as is by the backup-folder chord. The folder-sharing chord uses a copy with
        /// NDTOnlyResult added, so this array itself never changes.
        /// </summary>
        private static readonly Screen[] ResultScreens = {
            Screen.NoProblem, Screen.ProblemFixed, Screen.FixFailed, Screen.FixFailedWithUpload,
            Screen.FixFailedWithADR, Screen.FixFailedWithADRAndUpload, Screen.MissingListFixFailDataSyncErr,
            Screen.MissingListFixFailRebuildErr, Screen.MissingListFixFailRebuildErrUpload };

        private readonly Dictionary<Keys, UserAction> m_actions = new Dictionary<Keys, UserAction>();
        private readonly Dictionary<Keys, List<Screen>> m_screens = new Dictionary<Keys, List<Screen>>();

        public CYNORIXHotKeys()
        {
            Add(Keys.Control | Keys.Shift | Keys.L, UserAction.ViewLog, null);
            Add(Keys.Control | Keys.Shift | Keys.F, UserAction.SendFeedBack, null);
            Add(Keys.Control | Keys.Shift | Keys.U, UserAction.UploadLog, null);
            Add(Keys.Control | Keys.Shift | Keys.A, UserAction.AdvancedFix, new Screen[] { Screen.FileSelect, Screen.FileSelectWithMessage });
            Add(Keys.Control | Keys.Shift | Keys.B, UserAction.ViewBackupFolder, ResultScreens);
            List<Screen> afterNetworkCheck = new List<Screen>(ResultScreens);
            afterNetworkCheck.Add(Screen.NDTOnlyResult);
            Add(Keys.Control | Keys.Shift | Keys.S, UserAction.CheckIfFolderShared, afterNetworkCheck.ToArray());
            Add(Keys.Control | Keys.Shift | Keys.R, UserAction.ShowFileDiagnosisResult, new Screen[] {
                Screen.QueryUserToShowNetworkResults, Screen.QueryUserToShowNetworkResultsErr, Screen.SharingFolders });
        }

        private void Add(Keys key, UserAction action, Screen[] screens)
        {
            // Dictionary.Add throws ArgumentException when a chord is registered twice. The action
            // is added first, so that failure happens before any screen list is stored. A null
            // screens argument is stored as null and means the chord works on every screen.
            m_actions.Add(key, action);
            m_screens.Add(key, screens == null ? null : new List<Screen>(screens));
        }

        public bool Supported(Screen screen, Keys key)
        {
            // An unknown chord fails the first test, and the short-circuit stops before m_screens
            // is indexed, so this never throws KeyNotFoundException.
            return m_actions.ContainsKey(key) && (m_screens[key] == null || m_screens[key].Contains(screen));
        }

        public UserAction GetAction(Screen screen, Keys key)
        {
            return m_actions[key];
        }
    }
}
