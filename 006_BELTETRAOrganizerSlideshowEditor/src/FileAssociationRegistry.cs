/*
 * Reads and writes Windows file-type associations in the registry and notifies the shell
 * afterwards. Lookups go through HKEY_CLASSES_ROOT, while registration writes per-user keys under
 * HKEY_CURRENT_USER\Software\Classes. A successful registration is followed by a shell
 * notification so Explorer picks up the change.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace BELTETRA.Organizer.Slideshow.Editor
{
    class FileAssociationRegistry
    {
        /// <summary>
        /// Mirrors the shell's change-event constants; the shown code uses only SHCNE_ASSOCCHANGED.
        /// </summary>
        [Flags]
        private enum HChangeNotifyEventID
        {
            SHCNE_ALLEVENTS = 0x7FFFFFFF,
            SHCNE_ASSOCCHANGED = 0x08000000,
            SHCNE_ATTRIBUTES = 0x00000800,
            SHCNE_CREATE = 0x00000002,
            SHCNE_DELETE = 0x00000004,
            SHCNE_DRIVEADD = 0x00000100,
            SHCNE_DRIVEADDGUI = 0x00010000,
            SHCNE_DRIVEREMOVED = 0x00000080,
            SHCNE_EXTENDED_EVENT = 0x04000000,
            SHCNE_FREESPACE = 0x00040000,
            SHCNE_MEDIAINSERTED = 0x00000020,
            SHCNE_MEDIAREMOVED = 0x00000040,
            SHCNE_MKDIR = 0x00000008,
            SHCNE_NETSHARE = 0x00000200,
            SHCNE_NETUNSHARE = 0x00000400,
            SHCNE_RENAMEFOLDER = 0x00020000,
            SHCNE_RENAMEITEM = 0x00000001,
            SHCNE_RMDIR = 0x00000010,
            SHCNE_SERVERDISCONNECT = 0x00004000,
            SHCNE_UPDATEDIR = 0x00001000,
            SHCNE_UPDATEIMAGE = 0x00008000,
        }
        [Flags]
        public enum HChangeNotifyFlags
        {
            SHCNF_DWORD = 3,
            SHCNF_IDLIST = 0,
            SHCNF_PATHA = 1,
            SHCNF_PATHW = 5,
            SHCNF_PRINTERA = 2,
            SHCNF_PRINTERW = 6,
            SHCNF_FLUSH = 0x1000,
            SHCNF_FLUSHNOWAIT = 0x2000,
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern void SHChangeNotify(
            HChangeNotifyEventID wEventId,
            HChangeNotifyFlags uFlags,
            IntPtr dwItem1,
            IntPtr dwItem2);

        /// <summary>
        /// The extension is compared exactly as passed, so it must include the leading dot (".sls",
        /// not "sls") to match a subkey name.
        /// </summary>
        internal bool IsRegistered(string extension)
        {
            string[] subKeys = Registry.ClassesRoot.GetSubKeyNames();
            return subKeys.Contains(extension);
        }

        public string GetDocumentType(string extension)
        {
            // OpenSubKey returns null for a missing key, which is reported as an empty document
            // type rather than an error.
            RegistryKey extensionKey = Registry.ClassesRoot.OpenSubKey(extension);
            if (extensionKey == null) return string.Empty;
            // An empty name reads the key's default value, which holds the class name the
            // extension points to.
            object value = extensionKey.GetValue(string.Empty);
            extensionKey.Close();
            if (value != null) return value.ToString();
            return string.Empty;
        }

        public bool RegisterFileAssociation(string extension, string className, string description, string openProgram, string editProgram)
        {
            // Normalises input, so "sls" and ".sls" both become ".sls" before any key is created.
            if (!extension.StartsWith(".")) extension = "." + extension;
            try
            {

                // HKEY_CURRENT_USER\Software\Classes
                using (RegistryKey classesKey = Registry.CurrentUser.OpenSubKey(@"Software\Classes", true))
                {
                    // .extension
                    using (RegistryKey extensionKey = classesKey.CreateSubKey(extension))
                        extensionKey.SetValue(string.Empty, className);

                    // classname
                    using (RegistryKey classKey = classesKey.CreateSubKey(className))
                        classKey.SetValue(string.Empty, description);

                    // classname/Shell/Open/Command
                    using (RegistryKey openKey = classesKey.CreateSubKey(className + @"\Shell\Open\Command"))
                        openKey.SetValue(string.Empty, openProgram + " \"%1\"");

                    // classname/Shell/Edit/Command
                    using (RegistryKey editKey = classesKey.CreateSubKey(className + @"\Shell\Edit\Command"))
                        editKey.SetValue(string.Empty, editProgram + " \"%1\"");
                }
            }
            catch (Exception) {
                // Any registry failure, including a null classes key when Software\Classes cannot
                // be opened, ends here; the shell is not notified, and keys already written stay
                // in place.
                return false;
            }

            //Tell explorer the file association has been changed
            SHChangeNotify(HChangeNotifyEventID.SHCNE_ASSOCCHANGED, HChangeNotifyFlags.SHCNF_IDLIST, IntPtr.Zero, IntPtr.Zero);
            // Reached only after all four keys were written; each command value is the program
            // path followed by the quoted "%1" file placeholder.
            return true;
        }
    }
}
