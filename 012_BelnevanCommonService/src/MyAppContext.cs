/*
 * Holds process-wide static state shared by the other helpers. CacheHelper, LogHelper and
 * UserConfigHelper all resolve their services from MainAppContainer, so it must be assigned before
 * they are used. The main form, culture, network mode and status, user info, subsystem id, cache
 * refresh mode and printer name are plain static members. They are read and written without
 * locking.
 */
using Unity;
using System.Windows.Forms;
using System.Globalization;

namespace Belnevan.CommonService
{
    /// <summary>
    /// App应用上下文
    /// </summary>
    public class MyAppContext
    {
        /// <summary>
        /// 查询界面默认单元格宽度
        /// </summary>
        public const int DevGridMaxRowAutoWidth = 360;

        #region 核心属性
        /// <summary>
        /// 当前主容器：请注册一个具名主容器
        /// </summary>
        public static IUnityContainer MainAppContainer { get; set; }

        /// <summary>
        /// 当前主窗口
        /// </summary>
        public static Form MainAppForm { get; set; }

        /// <summary>
        /// 当前语言设置
        /// </summary>
        private static CultureInfo _currentCulture;
        public static CultureInfo CurrentCulture
        {
            get
            {
                // The culture is resolved lazily on first read and then cached. A later change to
                // the config setting is not seen unless the setter assigns a new value.
                if (_currentCulture == null)
                {//尝试从配置文件中获取
                    try
                    {
                        // A missing CurrentCulture setting passes null to the CultureInfo
                        // constructor, and an unknown name is not a valid culture. Both throw,
                        // which leads to the fallback below.
                        string curtm = System.Configuration.ConfigurationManager.AppSettings["CurrentCulture"];
                        _currentCulture = new CultureInfo(curtm);
                    }
                    catch
                    {
                        // The fallback takes the culture of whichever thread reads this property
                        // first, and that value is kept for all later reads.
                        _currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                    }
                }

                return _currentCulture;
            }
            set
            {
                _currentCulture = value;
            }
        }


        /// <summary>
        /// 覆盖超时时间戳版本检查
        /// </summary>
        public static bool CoerceRefreshClientDB { get; set; }

        #endregion
        /// <summary>
        /// 当前网络模式
        /// </summary>
        public static NetworkAccessMode CurAccessMode = NetworkAccessMode.RemoteAddLocalDb;

        /// <summary>
        /// 当前网络状态
        /// </summary>
        public static NetworkStatusMode CurStatusMode = NetworkStatusMode.OnLine;

        /// <summary>
        /// 当前登录人的关键信息
        /// </summary>
        public static UserSSOInfo CurUserInfo = new UserSSOInfo();

        /// <summary>
        /// 当前子系统ID ，用于多子系统共享登陆模式的情况
        /// </summary>
        public static long CurSubSysId = 0;

        /// <summary>
        /// 当前的缓存初始化模式
        /// </summary>
        public static CacheInitMode CacheRefreshMode = CacheInitMode.WhenFirstUse | CacheInitMode.WhenAppStartup;

        /// <summary>
        /// 打印机
        /// </summary>
        public static string BillPrinter = "";
    }
}
