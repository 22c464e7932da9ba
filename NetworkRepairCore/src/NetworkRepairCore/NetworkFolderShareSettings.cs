using System;
using System.Collections.Generic;
using System.Management;
using System.Security.AccessControl;
using System.Security.Principal;
using System.IO;
using Utilities;

namespace NetworkRepairCore
{
    public class NetworkFolderShareSettings
    {

        /// <summary>
        /// To check wheather everyone have the access to the shared folder
        /// </summary>
        public static bool IsEveryOneShareAccess { get; set; }
        /// <summary>
        /// to share any folder over network
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="ShareName"></param>
        /// <param name="desForShareFodler"></param>
        /// <param name="bWin7_Vista"></param>
        /// <param name="bEveryOne"></param>
        /// <returns></returns>
        public static SharingFolderErr ShareFolder(string folderPath, string ShareName,
          string desForShareFodler, bool bWin7_Vista, bool bEveryOne)
        {
            // for every one set full control to the folder
            SharingFolderErr result = SharingFolderErr.Failure;
            try
            {
                // Granting Everyone full control on the folder happens before the share exists, so
                // a failure here returns Failure without any share having been created.
                if (bEveryOne && !SetAccessControl4Fodler(folderPath))
                    return result;
                ManagementClass managementClass = new ManagementClass("win32_share");
                ManagementBaseObject inParams = managementClass.GetMethodParameters("Create");
                // Add all the parameters which need to pass to the create method
                inParams["Description"] = desForShareFodler;
                inParams.SetPropertyValue("Name", ShareName);
                inParams.SetPropertyValue("Path", folderPath);
                // Type 0 asks Win32_Share.Create for a plain disk-drive share; MaximumAllowed,
                // Password and Access are left null.
                inParams.SetPropertyValue("Type", 0);
                inParams.SetPropertyValue("MaximumAllowed", null);
                inParams.SetPropertyValue("Password", null);
                inParams.SetPropertyValue("Access", null);
                // InvokeMethod to create the Folder to share with given parameters
                ManagementBaseObject outParams = managementClass.InvokeMethod("Create", inParams, null);
                // ReturnValue comes back as a uint; any code not listed below leaves result at
                // Failure and status null.
                uint ret_val = (uint)outParams.Properties["ReturnValue"].Value;
                string status = null;
                switch (ret_val)
                {
                    // Codes 0 and 1 add no status text; only 0 counts as success below, so 1 falls
                    // through to the error log with result still Failure.
                    case 0:
                        break;
                    case 1:
                        break;
                    case 2:
                        status += "Access denied";
                        result = SharingFolderErr.AccessDenied;
                        break;
                    case 8:
                        status += "Unknown failure";
                        result = SharingFolderErr.Failure;
                        break;
                    case 9:
                        status += "Invalid name ";
                        result = SharingFolderErr.InvalidName;
                        break;
                    case 10:
                        status += "Invalid level ";
                        result = SharingFolderErr.Failure;
                        break;
                    case 21:
                        status += "Invalid parameter ";
                        result = SharingFolderErr.Failure;
                        break;
                    case 22:
                        status += "Duplicate share";
                        result = SharingFolderErr.DuplicateShare;
                        break;
                    case 23:
                        status += "Redirected path";
                        result = SharingFolderErr.Failure;
                        break;
                    case 24:
                        status += "Unknown device or directory";
                        result = SharingFolderErr.Failure;
                        break;
                    case 25:
                        status += "Net name not found";
                        result = SharingFolderErr.Failure;
                        break;
                }
                if (ret_val == 0)
                {
                    // for win7, vista settings setting for sharing
                    // need to set extra seetings for vista and above systems
                    // share shoudl be accessible by everyone
                    Logger.WriteToFileInfo("Successfully Shared the Folder " + folderPath);
                    Logger.WriteToLog("setting required special permissions for windows7 and Vista");
                    // The outcome of the extra Vista and later permissions has no effect on the
                    // result, since Success is assigned right after whether or not this call
                    // succeeds.
                    if (bWin7_Vista && SpecialPermissionsForVistaAndHigherVersions(folderPath, ShareName, desForShareFodler))
                    {
                        result = SharingFolderErr.Success;
                    }
                    result = SharingFolderErr.Success;
                }
                else
                {
                    Logger.WriteToLog("Error in trying to share the folder " + status + folderPath);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteToLog("Exception in Share Folder " + ex.ToString());
            }
            // Exceptions are only logged, so callers always get an enum value back and never an
            // exception.
            return result;
        }
        /// <summary>
        ///  to check folder was shared by any body or no earlier
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        public static bool IsFolderShared(string folderPath)
        {
            try
            {
                List<string> shareDetails = new List<string>();
                // Every share on the machine is listed and compared by its Path; a share whose
                // path only differs in letter case still counts as a match.
                // The searcher, the class and the result collection are disposed after the search.
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from win32_share"))
                using (ManagementClass shareClass = new ManagementClass("Win32_Share"))
                using (ManagementObjectCollection shares = searcher.Get())
                foreach (ManagementObject share in shares)
                {
                    // A share with no Path value reads as an empty path and matches no folder.
                    string PathFound = Convert.ToString(share["Path"]);
                    if (PathFound.Equals(folderPath, System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                Logger.WriteToLog("Exception in checking IsFolderShared()");
                return false;
            }
        }

        /// <summary>
        /// Returns true when the folder containing filePath is shared and has at least one access
        /// rule; IsEveryOneShareAccess is set as a side effect.
        /// </summary>
        public static bool IsFolderSharedOverNetwork(string filePath)
        {
            // check filePath is part of the network share folder
            bool result = false;
            try
            {
                string folderPath = filePath;
                // remove file name
                int ndx = folderPath.LastIndexOf('\\');
                // Everything after the last backslash is taken as the file name, e.g.
                // C:\Data\Co.qbw gives C:\Data; with no backslash, ndx is -1 and Substring throws,
                // which ends in the catch with false.
                folderPath = folderPath.Substring(0, ndx);
                var folderInfo = new DirectoryInfo(folderPath);
                DirectorySecurity folderAcl = folderInfo.GetAccessControl(AccessControlSections.All);

                // Rules are read with inherited ones included and as SIDs, so the Everyone group is
                // matched by the world SID below, whatever its name in the system's language.
                AuthorizationRuleCollection acl = folderAcl.GetAccessRules(true, true, typeof(SecurityIdentifier));

                if (IsFolderShared(folderPath))
                {
                    foreach (FileSystemAccessRule ace in acl)
                    {
                        // Any rule at all makes the result true; finding Everyone is not required
                        // for it.
                        result = true;
                        // Every rule that is not for Everyone resets the flag to false, so the
                        // flag stays true only when the loop breaks on an Everyone rule with a
                        // FullControl bit set.
                        if (ace.IdentityReference.Equals(new SecurityIdentifier(WellKnownSidType.WorldSid, null)))
                        {
                            // This test is true as soon as any FullControl bit is present, not
                            // only when the full set is granted.
                            if ((ace.FileSystemRights & FileSystemRights.FullControl) > 0)
                            {
                                IsEveryOneShareAccess = true;
                                break;
                            }
                        }
                        else
                        {
                            IsEveryOneShareAccess = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteToLog("Exception in checking for folder permissions " + ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// to add special permissions for any fodler accesible over network
        /// for vista and higher versions
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="ShareName"></param>
        /// <param name="desForShare"></param>
        /// <returns></returns>
        public static bool SpecialPermissionsForVistaAndHigherVersions(string folderPath, string ShareName, string desForShare)
        {
            //Inorder to make the folder in shared status,below steps must get executed in order
            //Step1:get the SID details of the Everyone group and convert these SID details into binary
            //      form in Byte array
            // The world SID is the same on every machine, whatever the group is named in its
            // language.
            SecurityIdentifier ntSID = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            byte[] SIDbinary = new byte[ntSID.BinaryLength];
            ntSID.GetBinaryForm(SIDbinary, 0);

            //Step2:Build the trustee for the Everyone group from its name and SID binary form
            ManagementClass Win32_Trustee = new ManagementClass(new ManagementPath("Win32_Trustee"), null);
            Win32_Trustee["Name"] = "Everyone";
            Win32_Trustee["SID"] = SIDbinary;

            //Step3:Get ACE(Access Control Entries) & setting access rights u.e set all permissions to the user
            ManagementClass Win32_Ace = new ManagementClass(new ManagementPath("Win32_Ace"), null);
            // 2032127 is 0x1F01FF, the full-access mask for a file or folder.
            Win32_Ace["AccessMask"] = 2032127;
            Win32_Ace["AceFlags"] = AceFlags.ObjectInherit | AceFlags.ContainerInherit;
            Win32_Ace["AceType"] = AceType.AccessAllowed;
            Win32_Ace["Trustee"] = Win32_Trustee;

            //Step4: Get Security Descriptor of the folder by using the ACE with full control access for the folder
            ManagementClass Win32_SecurityDescriptor = new ManagementClass(new ManagementPath("Win32_SecurityDescriptor"), null);
            // Flag value 4 in ControlFlags marks the descriptor as having a DACL, so the DACL
            // below is applied.
            Win32_SecurityDescriptor["ControlFlags"] = 4;
            Win32_SecurityDescriptor["DACL"] = new object[] { Win32_Ace };

            //Step5:Get the share class
            ManagementClass Win32_Share = new ManagementClass("Win32_Share");

            //Step6:Set all required permissiion to the folder,so that the completed sharing object
            //      would be [path,Name] with all required permissions.
            ManagementObject setPermission = new ManagementObject(Win32_Share.Path + ".Name='" + ShareName + "'");
            // Passing int.MaxValue as the first argument allows any number of connections.
            uint ret = (uint)setPermission.InvokeMethod("SetShareInfo", new Object[] { int.MaxValue, desForShare, Win32_SecurityDescriptor });

            string result = "";
            switch (ret)
            {
                case 0:
                    break;
                case 1:
                    break;
                case 2:
                    result += "Access denied";
                    break;
                case 8:
                    result += "Unknown failure ";
                    break;
                case 9:
                    result += "Privilege missing";
                    break;
                case 21:
                    result += "Invalid parameter ";
                    break;
            }
            if (ret == 0)
            {
                Logger.WriteToLog("Successful in  setting security permissions for Folder");
                return true;
            }
            else
            {
                Logger.WriteToLog("Failed in setting security  permissions for Folder" + result);
                return false;
            }
        }

        /// <summary>
        /// Adds an allow-full-control rule for the world SID to the folder's own ACL, inheriting to
        /// subfolders and files, and keeps the rules already present.
        /// </summary>
        public static bool SetAccessControl4Fodler(string folderPath)
        {
            try
            {
                var folderInfo = new DirectoryInfo(folderPath);
                var security = folderInfo.GetAccessControl();
                SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                security.AddAccessRule(new FileSystemAccessRule(sid,
                    FileSystemRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                    PropagationFlags.None, AccessControlType.Allow));
                // Nothing changes on disk until this call writes the modified ACL back; any
                // failure is logged and returns false.
                Directory.SetAccessControl(folderPath, security);
            }
            catch (Exception ex)
            {
                Logger.WriteToLog("Exception in setting Access control to folder" + folderPath + ex.ToString());
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Failure is 0, so a default or unset value reads as Failure.
        /// </summary>
        public enum SharingFolderErr
        {
            Failure = 0,
            Success,
            DuplicateShare,
            AccessDenied,
            InvalidName
        }
    }
}
