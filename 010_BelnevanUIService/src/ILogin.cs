/*
 * Exposes a login form through the single read-only LiForm property.
 */
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace Belnevan.UIService
{
    public interface ILogin
    {
        Form LiForm { get; }
    }
}
