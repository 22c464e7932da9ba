namespace Utilities
{
    /// <summary>
    /// What Util.CheckForAdminPrivileges found about the current user; the main form decides
    /// from it whether network checks run or the tool restarts elevated.
    /// </summary>
    public enum PREVILIAGE_TYPE
    {
        ADMIN_USER_XP,
        ADMIN_USER_VISTAORHIGHER,
        NON_ADMIN_USER_XP,
        NON_ADMIN_USER_VISTAORHIGHER,
        STANDARDUSER,
        CANT_FIND,
        ADMIN_USERUACON,
        ADMIN_USER_XP_ELAVATED_VAL
    }
}
