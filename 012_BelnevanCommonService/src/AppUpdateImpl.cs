/*
 * Starts an external updater program when one is configured. CheckVersion reads the updatepath and
 * updatefilename app settings and builds the updater's path from the startup folder. If that file
 * exists, it launches the updater with this executable's path and an optional /silent switch. The
 * four public entry points differ only in the silent flag and in whether the work runs on the
 * caller's thread or on a new one; nothing waits for the updater.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Belnevan.CommonService
{
    public class AppUpdateImpl : IAppUpdate
    {
        public AppUpdateImpl()
        {
            
        }

        /// <summary>
        /// 版本检查核心方法
        /// </summary>
        /// <param name="isSilent">是否静默启动升级程序</param>
        private void CheckVersion(bool isSilent)
        {
            string updatepath = string.Empty;

            string updatefilename = string.Empty;

            if (null != System.Configuration.ConfigurationManager.AppSettings["updatepath"])
            {
                updatepath = System.Configuration.ConfigurationManager.AppSettings["updatepath"].Trim();//网络共享路径
            }
            if (null != System.Configuration.ConfigurationManager.AppSettings["updatefilename"])
            {
                updatefilename = System.Configuration.ConfigurationManager.AppSettings["updatefilename"].Trim();//升级文件名
            }

            // A blank or missing file name means no updater is configured, so the method returns
            // early. A blank updatepath is allowed and puts the updater directly in the startup
            // folder.
            if (updatefilename.Length == 0)
            {
                return;
            }

            // Path.Combine returns its second argument unchanged when that argument is rooted, so
            // an absolute or UNC updatepath replaces the startup folder instead of being appended
            // to it.
            string check = Path.Combine(Application.StartupPath, updatepath);
            check = Path.Combine(check, updatefilename);
            if (File.Exists(check))
            {
                ProcessStartInfo ps = new ProcessStartInfo();
                ps.FileName = check;

                string curPath = Application.ExecutablePath;
                // Quoting keeps a path such as C:\Program Files\App\a.exe as one argument:
                // "C:\Program Files\App\a.exe" /silent rather than several space-separated pieces.
                if (curPath.ToCharArray().Contains(' '))//应用程序名包含空格，将自动与类似于iWMSApp 3.0 版本更新程序.exe混淆
                {
                    curPath = string.Format("\"{0}\"", Application.ExecutablePath);
                }

                if (isSilent)
                {
                    ps.Arguments = curPath + " /silent";//第一个参数为程序的自身路径，第二个为参数，如果为/silent则是静默操作
                }
                else
                {
                    ps.Arguments = curPath;
                }

                Process.Start(ps);
            }
        }


        #region IAppUpdate 成员

        /// <summary>
        /// 版本检查:没有配置升级文件则不进行检查
        /// </summary>
        public void CheckVersion()
        {
            CheckVersion(false);
        }

        /// <summary>
        /// 静默启动升级程序的方式进行升级
        /// </summary>
        public void CheckVersionSilent()
        {
            CheckVersion(true);
        }

        public void CheckVersionAsync()
        {
            // ThreadStart takes no parameters, so this binds to the public parameterless
            // CheckVersion, the non-silent path. The new thread is a foreground thread by default,
            // so it can keep the process alive until it finishes.
            ThreadStart ts = new ThreadStart(CheckVersion);
            Thread td = new Thread(ts);
            td.Start();
        }

        /// <summary>
        /// 静默启动升级程序的方式进行升级
        /// </summary>
        public void CheckVersionSilentAsync()
        {
            ThreadStart ts = new ThreadStart(CheckVersionSilent);
            Thread td = new Thread(ts);
            td.Start();
        }

        #endregion
    }
}
