/*
 * Declares four version-check entry points, differing only in their Silent and Async variants.
 */
namespace Belnevan.CommonService
{
    /// <summary>程序升级检查。</summary>
    public interface IAppUpdate
    {
        void CheckVersion();

        void CheckVersionSilent();

        void CheckVersionAsync();

        void CheckVersionSilentAsync();
    }
}
