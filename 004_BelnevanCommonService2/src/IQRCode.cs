/*
 * Contract for a plugin that owns a QR code form and turns given configuration text into a QR
 * code.
 */
using System;
using System.Windows.Forms;

namespace Belnevan.CommonService2
{
    public interface IQRCode
    {
        /// <summary>
        /// 该插件的二维码窗体
        /// </summary>
        Form QRFrom
        {
            get;
        }

        /// <summary>
        /// 把该配置文本转换为对应的二维码
        /// </summary>
        void ShowText(String text);
    }
}
