// Stand-in for DevExpress.XtraTabbedMdi (DevExpress is not served by any registry here). The parts
// import the namespace only; its manager makes a form the MDI parent, and the child windows show as
// ordinary Windows Forms MDI children, without tabs.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTabbedMdi
{
    public class XtraTabbedMdiManager : Component
    {
        private Form mdiParent;

        public Form MdiParent
        {
            get { return mdiParent; }
            set
            {
                mdiParent = value;
                if (value != null)
                    value.IsMdiContainer = true;
            }
        }
    }
}
