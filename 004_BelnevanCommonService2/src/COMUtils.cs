/*
 * Checks whether a COM class is registered by looking for its CLSID key under HKEY_CLASSES_ROOT.
 * It registers or unregisters a COM file by running regsvr32 silently and waiting for it to
 * finish. The static methods share no state and can be called in any order.
 */
using Microsoft.Win32;
using System.Diagnostics;


namespace Belnevan.CommonService2
{
    public sealed class COMUtils
    {
        /// <summary>
        /// 注册表中是否已经注册该COM
        /// </summary>
        /// <param name="clsid">需要注册的COM的Clsid</param>
        public static bool IsRegistered(string clsid)
        {
            Debug.Assert(!string.IsNullOrEmpty(clsid), "clsid 不应该为空");
            bool result = false;
            // The clsid is wrapped in braces, so callers pass it without them; for example ABC
            // becomes CLSID\{ABC}.
            string path = string.Format("CLSID\\{{{0}}}", clsid);
            // Only the key's presence is checked; the opened key is closed again.
            RegistryKey registryKey = Registry.ClassesRoot.OpenSubKey(path);
            if (registryKey != null)
            {
                result = true;
                registryKey.Close();
            }
            return result;
        }

        /// <summary>
        /// 注册COM
        /// </summary>
        /// <param name="file">需要注册的COM的路径</param>
        public static bool Register(string file)
        {
            Debug.Assert(!string.IsNullOrEmpty(file), "file 不应该为空");
            bool result = false;

            string arguments = "\"" + file + "\"";
            // Quoting keeps a path with spaces as one argument; /s stops regsvr32 from showing
            // message boxes, so the wait below needs no user input.
            Process process = Process.Start("regsvr32", arguments + " /s");
            if (process != null)
            {
                process.WaitForExit();
            }

            // ExitCode is read only after the exit is confirmed, and only exit code 0 counts as
            // success.
            if (process != null && process.HasExited)
            {
                int exitCode = process.ExitCode;
                if (exitCode == 0)
                {
                    result = true;
                }
            }
            if (process != null)
            {
                process.Dispose();
            }
            return result;
        }

        /// <summary>
        /// 反注册COM
        /// </summary>
        public static bool UnRegister(string file)
        {
            Debug.Assert(!string.IsNullOrEmpty(file), "file 不应该为空");
            bool result = false;

            string arguments = "\"" + file + "\"";
            // /u makes regsvr32 unregister the file; exit handling matches Register.
            Process process = Process.Start("regsvr32", arguments + " /s /u");
            if (process != null)
            {
                process.WaitForExit();
            }

            if (process != null && process.HasExited)
            {
                int exitCode = process.ExitCode;
                if (exitCode == 0)
                {
                    result = true;
                }
            }
            if (process != null)
            {
                process.Dispose();
            }
            return result;
        }
    }
}
