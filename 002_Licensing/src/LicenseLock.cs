/*
 * Guards a managed assembly with native licensing calls and shows messages when they fail.
 * EnsureRegistered passes the assembly's path to the native library once. VerifyCurrentModule
 * finds the assembly among the process's loaded modules and hands its path and load address to the
 * native check, falling back to a legacy entry point. Static flags make the registration, the
 * verification and the lock message each run at most once per process, because each flag is set
 * before its work begins.
 */
namespace Licensing
{
    internal class LicenseLock
    {
        public static extern bool CheckModuleLegacy(string w, int x);
        public static extern bool CheckModule(string w, int x);
        public static extern void RegisterLibrary(string w);

        internal static void EnsureRegistered()
        {
            if (!registered)
            {
                registered = true;
                RegisterLibrary(typeof(LicenseLock).Assembly.Location);
            }
        }

        internal static void ShowImportsError(bool isImport)
        {
        }
  
        /// <summary>
        /// Builds a string by replacing each character with 255 minus its low byte, so 'A' (65)
        /// becomes 190. Characters above 255 lose their high byte in the cast.
        /// </summary>
        internal static string InvertCharCodes(string ab)
        {
            string e = "";
            for (int aj = 0; aj < ab.Length; aj++)
                e += (char) (255 - (byte) ab[aj]);
            return e;
        }
        
        /// <summary>
        /// Reads the Base64 text as UTF-16 little-endian bytes. Malformed Base64 throws
        /// FormatException, which this method does not catch.
        /// </summary>
        internal static string DecodeBase64Unicode(string ab)
        {
            byte[] bytes = System.Convert.FromBase64String(ab);

            return System.Text.Encoding.Unicode.GetString(bytes, 0, bytes.Length);
        }

        static bool lockMessageShown = false;
        static bool registered = false;
        static bool moduleVerified = false;

        internal static void ShowLockMessage()
        {
            if (lockMessageShown) return;
            lockMessageShown = true;

            try
            {
                // Any exception from showing the dialog is swallowed, so the caller always
                // continues.
                System.Windows.Forms.MessageBox.Show(
                    (string)"", "Lock System");
            }
            catch
            {
            }
        }

        internal static void VerifyCurrentModule()
        {
            if (moduleVerified) return;
            moduleVerified = true;

            {
                string location = typeof (LicenseLock).Assembly.Location.ToString();
                int baseAddress = 0;
                System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess();
                for (int i = 0; i < process.Modules.Count; i++)
                {
                    try
                    {
                        // Matches the module by exact string comparison of its full path with the
                        // assembly location.
                        if (process.Modules[i].FileName.ToString() == location.ToString())
                        {
                            // The base address is converted to int before it is passed to the
                            // native check.
                            baseAddress = (int) process.Modules[i].BaseAddress;

                            bool result, legacyResult;
                            try
                            { result = CheckModule(location, baseAddress); }
                            catch (System.DllNotFoundException) 
                            {
                                // If the primary native library is missing, the legacy entry point
                                // is tried next.
                                try
                                {
                                    legacyResult = CheckModuleLegacy(location, baseAddress);
                                }
                                catch (System.DllNotFoundException)
                                {
                                    try 
	                                {
                                        // If neither library loads, the user is told and the
                                        // application is asked to exit. DoEvents then processes
                                        // the pending messages.
                                        System.Windows.Forms.MessageBox.Show("Can't find native library!  Please install the  native library to your local directory or to your system(32) directory.", "'ClientConfigLibrary_nat.dll' not found!");
                                        System.Windows.Forms.Application.Exit();
                                        System.Windows.Forms.Application.DoEvents();
	                                }
	                                catch
	                                {
	                                }
                                }
                            }
                            // Stops after the first matching module, so at most one native check
                            // runs.
                            break;
                        }
                    }
                    catch (System.DllNotFoundException)
                    {
                    }
                }
            }
        }
    }
}
