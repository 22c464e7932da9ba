namespace DBRepairTool
{
    /// <summary>
    /// The screens of the main form. Declared here so that it does not clash with
    /// System.Windows.Forms.Screen.
    /// </summary>
    public enum Screen
    {
        None,
        FileSelect,
        FileSelectWithMessage,
        Login,
        LoginWithMessage,
        DiagnoseRepair,
        NoProblem,
        FixFailed,
        FixFailedWithUpload,
        FixFailedWithADR,
        FixFailedWithADRAndUpload,
        MissingListFixFailDataSyncErr,
        MissingListFixFailRebuildErr,
        MissingListFixFailRebuildErrUpload,
        ProblemFixed,
        NDTOnlyResult,
        QueryUserToShowNetworkResults,
        QueryUserToShowNetworkResultsErr,
        CustomerInformation,
        Upload,
        ResumeUpload,
        UploadCompleted,
        Advanced,
        HostingServer,
        HostingServerWithErrMsg,
        SharingFolders,
        NetworkCheckRepair,
        Shutdown
    }

    /// <summary>
    /// What the user asked for, passed to Controller.NotifyUserAction.
    /// </summary>
    public enum UserAction
    {
        Close,
        Cancel,
        Login,
        UploadFile,
        UploadCustInfo,
        ResumeUpload,
        UseADR,
        ForceFix6130,
        ForceFixDataSync,
        AdvancedFix,
        ViewLog,
        ViewReadMeFile,
        ViewBackupFolder,
        UploadLog,
        SendFeedBack,
        NeedSupport,
        AcceptFixed,
        RunNDT,
        RemoteHostNDT,
        LocalHostNDT,
        FixAdvNetworkSharingOptions,
        CheckIfFolderShared,
        ShareCompanyFileFolder,
        ShowDataSycDisableLink,
        ShowFileDiagnosisResult,
        DoNetworkDiagnosis,
        CareAgentUsed,
        NetworkCheckResult
    }

    /// <summary>
    /// Which part of the form a status message is for.
    /// </summary>
    public enum UpdateState
    {
        DiagnoseRepair,
        Upload,
        CustomerInformation,
        FileSelect,
        ADRFound,
        Recovery,
        ShowUserErrMsg
    }

    /// <summary>
    /// The step the controller's primary background worker runs.
    /// </summary>
    public enum BackgroundAction
    {
        BACKUP,
        LOGIN,
        DIAGNOSE,
        REPAIRLOGIN,
        REPAIR
    }

    /// <summary>
    /// The step the controller's network background worker runs.
    /// </summary>
    public enum NetworkAction
    {
        TestNetworkIssues,
        RepairNetworkIssues
    }

    public enum UploadState
    {
        NOT_STARTED,
        UPLOADING,
        CHECKING_HASH,
        ERROR,
        HASH_ERROR,
        CANCELLED
    }
}
