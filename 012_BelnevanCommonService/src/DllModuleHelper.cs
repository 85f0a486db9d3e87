/*
 * Loads a DLL from the application's folder and resolves a named type in it, closing it over type
 * arguments when the type is generic. Each failure returns null, and the optional showMsgAction
 * shows a short message when it is provided. Load and generic-construction exceptions are caught
 * and logged through LogHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using Unity;
using System.Windows.Forms;

namespace Belnevan.CommonService
{
    /// <summary>
    /// Dll模块助手：主给App框架用，用于加载UI功能界面dll,调用其中的窗口
    /// </summary>
    public class DllModuleHelper
    {
        /// <summary>
        /// 根据dll文件名加载程序集
        /// </summary>
        /// <param name="assName"></param>
        /// <returns></returns>
        public static Assembly GetAssemblyByName(string assName)
        {
            // Assembly.LoadFrom exceptions are not caught here; GetType_DllFile_RunObj wraps this
            // call and logs them.
            Assembly assLoad = Assembly.LoadFrom(assName);
            return assLoad;
        }

        /// <summary>
        /// 从DLL中获取类型
        /// </summary>
        /// <param name="dllfile">dll文件名</param>
        /// <param name="runobj">类型名</param>
        /// <param name="params1">参数1(泛型参数)：无分类代表无参数模式 泛型解析的泛参数,用;分隔</param>
        /// <param name="showMsgAction">用于模式对话框使用的原始方法</param>
        /// <returns></returns>
        public static Type GetType_DllFile_RunObj(string dllfile, string runobj, string params1, Action<string> showMsgAction)
        {
            string dllfileFull = dllfile;

            if (string.IsNullOrEmpty(dllfileFull))
            {
                if (null != showMsgAction) showMsgAction.Invoke("对应程序未配置.");
                return null;
            }

            // A rooted dllfile is kept as-is by Path.Combine, so both relative and absolute paths
            // work.
            dllfileFull = Path.Combine(Application.StartupPath, dllfileFull);

            if (!File.Exists(dllfileFull))
            {
                if (null != showMsgAction) showMsgAction.Invoke(string.Format("文件不存在:{0}", dllfileFull));
                return null;
            }

            Assembly assRunRight = null;
            try
            {
                assRunRight = GetAssemblyByName(dllfileFull);
            }
            catch (Exception ex)
            {
                LogHelper.RunLogger(ex.Message, ex, dllfileFull);
            }
            if (null == assRunRight)
            {
                if (null != showMsgAction) showMsgAction.Invoke("构造Assembly失败.\n窗口不存在，或配置错误.");
                return null;
            }

            string typeName_RunObj = runobj;
            // This overload returns null instead of throwing when nothing matches. It needs the
            // namespace-qualified name, and a generic type definition uses the backtick arity
            // form, e.g. MyNs.MyForm`1.
            Type objType_Run = assRunRight.GetType(typeName_RunObj);
            if (null == objType_Run)
            {
                LogHelper.RunLogger("构造Type失败." + typeName_RunObj + Environment.NewLine + params1);
                if (null != showMsgAction) showMsgAction.Invoke("构造Type失败.");
                return null;
            }

            Type ExeType = objType_Run;
            if (objType_Run.IsGenericType)//支持泛型
            {
                List<Type> lstFormType = new List<Type>();

                // Example: "System.String; System.Int32" resolves to [string, int]. Names that
                // Type.GetType cannot resolve are skipped silently, so the resulting list can be
                // shorter than the type's arity.
                string[] tmpAllTypes = params1.Split(new char[] { ';' });
                for (int i = 0; i < tmpAllTypes.Length; i++)
                {
                    Type tp = Type.GetType(tmpAllTypes[i].Trim());

                    if (null == tp)
                    {
                        continue;
                    }

                    lstFormType.Add(tp);
                }

                try
                {
                    // An argument count or constraint mismatch makes MakeGenericType throw. That
                    // exception is logged and turned into a null result.
                    ExeType = objType_Run.MakeGenericType(lstFormType.ToArray());
                }
                catch (Exception ex)
                {
                    LogHelper.RunLogger(ex.Message, ex, typeName_RunObj, params1);
                    if (null != showMsgAction) showMsgAction.Invoke("构造泛型类型参数失败.");
                    return null;
                }
            }

            return ExeType;
        }
    }
}
