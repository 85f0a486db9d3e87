/*
 * Exposes an about-box form through one read-only Form property.
 */
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace Belnevan.UIService
{
    public interface IAppAbout
    {
        Form AppAboutForm { get; }

    }
}
