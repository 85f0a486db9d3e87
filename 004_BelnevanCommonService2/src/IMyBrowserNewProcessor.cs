namespace Belnevan.CommonService2
{
	/// <summary>
	/// Lets a plug-in take over the details of opening a file when Open is called.
	/// </summary>
	public interface IMyBrowserNewProcessor
	{
        /// <summary>
        /// Open 方法调用时处理打开文件的细节
        /// </summary>
		bool DoOpen();
	}
}
