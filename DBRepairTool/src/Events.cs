/*
 * Declares the delegate signatures and event-argument classes that carry screen changes, status
 * and progress updates, and network-diagnosis notices between parts of the tool. Each argument
 * class is filled once in its constructor and is read-only afterwards.
 */
namespace DBRepairTool
{
    using System;

    /// <summary>
    /// Here the percent comes before extraMessage, but the StatusMessageChangeEventArgs
    /// four-argument constructor takes extraMessage first, so map arguments by name when
    /// forwarding.
    /// </summary>
    public delegate void UploadStatusDelegate(string message, int percent, string extraMessage);
    public delegate void SetScreenDelegate(Screen nextScreen);
    public delegate void DoShowDiagnosisDelegate();
    public delegate void ScreenChangeEventHandler(object sender, ScreenChangeEventArgs e);
    public delegate void StatusMessageChangeEventHandler(object sender, StatusMessageChangeEventArgs e);
    public delegate void CloseApplicationEventHandler();
    public delegate void BringApplicationToFrontEventHandler();
    public delegate void NetworkDiagnosisMsgChangeEventhandler(object sender, NetworkDiagnosisMsgChangeEventArgs e);
    public delegate void UpdateTrackingHandler();
    public delegate void CloseBtnGrayOutEventHandler();

    public class ScreenChangeEventArgs : EventArgs
    {
        public Screen NextScreen { get; private set; }

        public ScreenChangeEventArgs(Screen nextScreen)
        {
            NextScreen = nextScreen;
        }
    }

    public class StatusMessageChangeEventArgs : EventArgs
    {
        public UpdateState State { get; private set; }
        public string Message { get; private set; }
        public string ExtraMessage { get; private set; }
        public int ProgressPercent { get; private set; }

        /// <summary>
        /// Sets ExtraMessage to an empty string and ProgressPercent to 0, for example when a plain
        /// status message is raised without progress.
        /// </summary>
        public StatusMessageChangeEventArgs(UpdateState state, string message)
            : this(state, message, string.Empty, 0)
        {
        }

        public StatusMessageChangeEventArgs(UpdateState state, string message, string extraMessage, int percent)
        {
            State = state;
            Message = message;
            ExtraMessage = extraMessage;
            ProgressPercent = percent;
        }
    }

    /// <summary>
    /// Has no members, so handlers learn only that the message changed, not its text.
    /// </summary>
    public class NetworkDiagnosisMsgChangeEventArgs : EventArgs
    {
    }
}
