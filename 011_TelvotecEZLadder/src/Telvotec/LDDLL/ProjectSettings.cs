/*
 * Holds per-project settings and a password model made of a master password plus user passwords,
 * each carrying a permission bit mask. The CheckUserPermissions overloads decide whether an
 * operation may go on. When no master password is set everything is allowed. Otherwise the
 * password and mask cached in LDData are used, or the user is prompted through a modal input form
 * up to three times. A granted mask and password are written back into LDData so later checks
 * reuse them. PasswordPermissions exposes each permission bit as a bool property tagged with
 * PasswordPermissionAttribute, which the setup window reads by reflection to build its columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Forms;

using Telvotec.Util;
using Telvotec.Controls;
using Telvotec.Controls.Forms;
using Telvotec.EZLadder.Windows;
using Telvotec.EZLadder.Framework;

namespace Telvotec.LDDLL
{
    public class ProjectSettings : ICloneCopy<ProjectSettings>
    {
        public string m_sCommunicationsPort;
        public string m_sOEMPassword;
        public string m_sOperatorPassword;
        public string m_sUserPassword;
        public string m_sCompanyName;
        public string m_sPhoneNumber;
        public string m_sNotes;
        public uint dwVersionNumber;
        public uint dwBuildNumber;
        public uint dwBaudRate;
        public int lNumRungs;
        public bool m_fEraseEEPromOnDownload;
        public string m_sTargetName;
        public Passwords passwords;

        public ProjectSettings()
        {
            dwVersionNumber = 0;
            dwBuildNumber = 0;
            // New projects start with 100 rungs and no EEPROM erase on download.
            this.lNumRungs = 100;
            this.m_fEraseEEPromOnDownload = false;
            passwords = new Passwords();
        }

        /// <summary>
        /// Asks for the master password specifically; unlike the other checks it never writes
        /// anything back into ldData.
        /// </summary>
        public bool CheckUserPermissions_IsMaster(Telvotec.EZLadder.Framework.LDData ldData)
        {
            // A null master password turns password protection off for the whole project.
            if (passwords.MasterPassword == null)
            {
                return true;
            }

            // A cached password equal to the master is accepted without prompting.
            if (ldData.UserPassword == passwords.MasterPassword)
            {
                return true;
            }

            // Starting with a zero mask forces the helper to prompt. A user password also makes
            // the helper return true, so the typed text must still be compared with the master.
            uint targetReceivedPassword = 0;
            string userPassword = null;
            return CheckUserPermissions(ref targetReceivedPassword, ref userPassword, "Enter Master Password")
                && userPassword == passwords.MasterPassword;
        }

        public bool CheckUserPermissions(Telvotec.EZLadder.Framework.LDData ldData)
        {
            // The array holds one element of value 0, and (0 & mask) == 0 always holds, so this
            // overload only requires that the user is logged in or logs in successfully.
            return CheckUserPermissions(ldData, new PasswordPermissions.enumPermissions[1]);
        }
        public bool CheckUserPermissions(Telvotec.EZLadder.Framework.LDData ldData, params PasswordPermissions.enumPermissions[] reqPerm)
        {
            return CheckUserPermissions(ldData, true, reqPerm);
        }

        public bool CheckUserPermissions(Telvotec.EZLadder.Framework.LDData ldData, bool showErrorMessage, params PasswordPermissions.enumPermissions[] reqPerm)
        {
            if (passwords.MasterPassword == null)
            {
                return true;
            }

            // Work on local copies so that ldData is updated only after the check succeeds.
            uint targetReceivedPassword = ldData.PasswordPermissions;
            string userPassword = ldData.UserPassword;

            // When a password is already cached, no prompt is shown and the cached mask is used as
            // it is.
            if (!string.IsNullOrEmpty(ldData.UserPassword))
            {
            }
            else if (!CheckUserPermissions(ref targetReceivedPassword, ref userPassword, "Enter Password"))
            {
                // Reached when the prompt is cancelled or three invalid passwords were entered.
                return false;
            }

            bool havePermission = false;
            // Any single requested entry is enough, but each entry needs all of its bits. For
            // example, entry 5 (Monitor plus Download) fails with mask 1 and passes with mask 7.
            // An empty reqPerm leaves havePermission false, so the check is denied.
            foreach (PasswordPermissions.enumPermissions p in reqPerm)
            {
                if (havePermission |= (p & (PasswordPermissions.enumPermissions)targetReceivedPassword) == p)
                {
                    break;
                }
            }

            if (!havePermission)
            {
                if (showErrorMessage)
                {
                    ErrorMessageBox.ShowDialog("ERROR: you don't have the required permissions to perform this operation.");
                }
                return false;
            }

            // Caching happens only on success, so a password that lacks the required rights is not
            // stored and the next check prompts again.
            ldData.PasswordPermissions = targetReceivedPassword;
            ldData.UserPassword = userPassword;
            return true;
        }
        /// <summary>
        /// Prompts only when permissions is zero; a non-zero mask on entry returns true at once.
        /// </summary>
        private bool CheckUserPermissions(ref uint permissions, ref string password, string prompt)
        {

            if (permissions == 0)
            {
                UserInputForm uiForm;

                // ic counts invalid entries; the loop itself only leaves through the returns
                // below.
                for (int ic = 0; permissions == 0; )
                {
                    uiForm = new UserInputForm();
                    uiForm.Text = prompt;
                    uiForm.UseSystemPasswordChar = true;
                    if (uiForm.ShowDialog() != DialogResult.OK)
                        return false;

                    password = uiForm.StringValue;
                    if (password == passwords.MasterPassword)
                    {
                        // The master password grants every bit, so any later mask test passes.
                        permissions = uint.MaxValue;
                        return true;
                    }
                    else
                    {
                        // The first user entry with a matching password wins, so duplicate
                        // passwords resolve to the earlier entry. An entry with a zero mask still
                        // returns true, but every later permission test on it fails.
                        PasswordPermissions userPermissions = passwords.UserPasswords.Where(p => p.Password == uiForm.StringValue).FirstOrDefault();
                        if (userPermissions != null)
                        {
                            permissions = userPermissions.Permissions;
                            return true;
                        }
                        else
                        {
                            ErrorMessageBox.ShowDialog("Invalid Password");
                            // The third invalid entry gives up and reports failure.
                            if (++ic >= 3)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            // Reached only when the mask was already non-zero on entry.
            return permissions != 0;
        }
        /// <summary>
        /// Ties a bool property of PasswordPermissions to its enumPermissions bit; the password
        /// setup window finds permission columns through it.
        /// </summary>
        public class PasswordPermissionAttribute : Attribute
        {
            public PasswordPermissions.enumPermissions PermissionsFlag { get; private set; }

            public PasswordPermissionAttribute(PasswordPermissions.enumPermissions flag)
            {
                PermissionsFlag = flag;
            }
        }
        public class PasswordPermissions : ICloneCopy<PasswordPermissions>
        {
            public string Description { get; set; }
            public string Password { get; set; }
            /// <summary>
            /// The raw bit mask that the IsAllowed properties read and write; the enum is
            /// int-based, so each flag is cast to uint.
            /// </summary>
            public uint Permissions;

            public PasswordPermissions()
            {

            }
            [PasswordPermissionAttribute(enumPermissions.EditorEdit)]
            public bool IsAllowedEditorEditFile
            {
                get
                {
                    // Each IsAllowed property follows the same pattern: get tests its bit, and set
                    // either ORs it in or clears it, since Permissions & (Permissions & ~flag)
                    // equals Permissions & ~flag.
                    return (this.Permissions & (uint)enumPermissions.EditorEdit) != 0;
                }
                set
                {
                    if (value)
                        this.Permissions |= (uint)enumPermissions.EditorEdit;
                    else
                        this.Permissions &= (this.Permissions & ~((uint)enumPermissions.EditorEdit));
                }
            }
            [PasswordPermissionAttribute(enumPermissions.EditorEditSTFuncs)]
            public bool IsAllowedEditorEditStFuncs
            {
                get
                {
                    return (this.Permissions & (uint)enumPermissions.EditorEditSTFuncs) != 0;
                }
                set
                {
                    if (value)
                        this.Permissions |= (uint)enumPermissions.EditorEditSTFuncs;
                    else
                        this.Permissions &= (this.Permissions & ~((uint)enumPermissions.EditorEditSTFuncs));
                }
            }
            [PasswordPermissionAttribute(enumPermissions.Monitor)]
            public bool IsAllowedMonitor
            {
                get
                {
                    return (this.Permissions & (uint)enumPermissions.Monitor) != 0;
                }
                set
                {
                    if (value)
                        this.Permissions |= (uint)enumPermissions.Monitor;
                    else
                        this.Permissions &= this.Permissions & ~((uint)enumPermissions.Monitor);
                }
            }
            [PasswordPermissionAttribute(enumPermissions.MonitorModifyValues)]
            public bool IsAllowedMonitorModifyValues
            {
                get
                {
                    return (this.Permissions & (uint)enumPermissions.MonitorModifyValues) != 0;
                }
                set
                {
                    if (value)
                        this.Permissions |= (uint)enumPermissions.MonitorModifyValues;
                    else
                        this.Permissions &= this.Permissions & ~((uint)enumPermissions.MonitorModifyValues);
                }
            }
            [PasswordPermissionAttribute(enumPermissions.MonitorDownload)]
            public bool IsAllowedMonitorDownload
            {
                get
                {
                    return (this.Permissions & (uint)enumPermissions.MonitorDownload) != 0;
                }
                set
                {
                    if (value)
                        this.Permissions |= (uint)enumPermissions.MonitorDownload;
                    else
                        this.Permissions &= this.Permissions & ~((uint)enumPermissions.MonitorDownload);
                }
            }
            [PasswordPermissionAttribute(enumPermissions.MonitorEnterBootloader)]
            public bool IsAllowedMonitorEnterBootloader
            {
                get
                {
                    return (this.Permissions & (uint)enumPermissions.MonitorEnterBootloader) != 0;
                }
                set
                {
                    if (value)
                        this.Permissions |= (uint)enumPermissions.MonitorEnterBootloader;
                    else 
                        this.Permissions &= this.Permissions & ~((uint)enumPermissions.MonitorEnterBootloader);
                }
            }
            [PasswordPermissionAttribute(enumPermissions.MonitorViewEEProm)]
            public bool IsAllowedMonitorViewEEProm
            {
                get
                {
                    return (this.Permissions & (uint)enumPermissions.MonitorViewEEProm) != 0;
                }
                set
                {
                    if (value)
                        this.Permissions |= (uint)enumPermissions.MonitorViewEEProm;
                    else
                        this.Permissions &= (this.Permissions & ~((uint)enumPermissions.MonitorViewEEProm));
                }
            }

            /// <summary>
            /// Each member is a single bit so masks can combine them. The StringValue text becomes
            /// the column header in the setup window.
            /// </summary>
            [Flags()]
            public enum enumPermissions : int
            {
                [StringValue("Monitor")]
                Monitor = 1,
                [StringValue("Monitor Modify Variable Values")]
                MonitorModifyValues = 2,
                [StringValue("Download LD Program")]
                MonitorDownload = 4,
                [StringValue("Enter Bootloader")]
                MonitorEnterBootloader = 8,
                [StringValue("Edit File")]
                EditorEdit = 16,
                [StringValue("Edit ST Functions / Function Blocks")]
                EditorEditSTFuncs = 64,
                [StringValue("View EEProm")]
                MonitorViewEEProm = 128
            }
        }
        /// <summary>
        /// Permission and passwords for programming and monitoring the target device
        /// </summary>
        public class Passwords : ICloneCopy<Passwords>
        {
            /// <summary>
            /// Null disables all permission checks in ProjectSettings.
            /// </summary>
            public string MasterPassword;
            /// <summary>
            /// Searched in order when a non-master password is entered; nothing here enforces
            /// unique passwords.
            /// </summary>
            public List<PasswordPermissions> UserPasswords;
            public bool IsRequirePasswordLoadFile;

            public Passwords()
            {
                UserPasswords = new List<PasswordPermissions>();
            }
        }
    }
}
