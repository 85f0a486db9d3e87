using System;
using Belnevan.CommonService;

namespace ClientMain
{
    /// <summary>
    /// The program's IBLLFinder: resolves a business object from the main container under the
    /// registration name that UnityInvoker gives for the call mode (the default registration when
    /// that name is empty), so the network mode rules of UnityInvoker decide.
    /// </summary>
    public class BLLFinder : IBLLFinder
    {
        public T Invoke<T>(DataInvokeMode invokeMode)
        {
            return UnityInvoker.MainInvoke<T>(UnityInvoker.InvokeMode2RegName(invokeMode));
        }

        public object GetDbInfo(string tnId, string dbKey)
        {
            throw new NotSupportedException();
        }

        public T GetDbInfo<T>(BLLInfo bllInfo)
        {
            throw new NotSupportedException();
        }
    }
}
