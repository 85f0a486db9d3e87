using System;
using System.Windows.Forms;

namespace Belnevan.CommonService2
{
	/// <summary>
	/// 调用IWebForm2接口的客户端程序
	/// </summary>
	public interface IWebForm2
	{
        /// <summary>
        /// 客户端加载Web地址的方法接口
        /// </summary>
        void OpenUri(Uri _uri);

        /// <summary>
        /// 客户端显示文本的方式接口
        /// </summary>
        void OpenText(String text);

        /// <summary>
        /// 为WebForm2提供激活的WebBrowser接口
        /// </summary>
        WebBrowser ActiveBrowser
        {
            // This is the browser control currently active in the host window.
            get;
        }
	}
}
