/*
 * Checks the skin service against a live form. After Initialize, the skin list holds both the skin
 * that was current before and Coffee. Switching between two skins updates the reported name and
 * changes an open form's back colour.
 */
using System.Collections.Generic;
using System.Drawing;
using Belnevan.UIService;
using DevExpress.XtraEditors;
using UISkinLibrary;
using Xunit;

namespace Tests
{
    public class UISkinTests
    {
        [Fact]
        public void Initialize_ListsBonusSkins_AndSetSkinNameRepaintsOpenForms()
        {
            IUISkin skin = new UISkinImpl();
            string before = skin.GetCurrentSkinName();
            skin.Initialize();
            List<string> names = skin.GetAllSkinName();
            Assert.Contains(before, names);
            Assert.Contains("Coffee", names);

            using (XtraForm form = new XtraForm())
            {
                form.Show();
                var colours = new List<Color>();
                foreach (string name in new[] { "Coffee", "Black" })
                {
                    skin.SetSkinName(name);
                    Assert.Equal(name, skin.GetCurrentSkinName());
                    colours.Add(form.BackColor);
                }
                Assert.NotEqual(colours[0], colours[1]);
            }
            // Restores the starting skin so that later tests begin with the skin they expect.
            skin.SetSkinName(before);
        }
    }
}
