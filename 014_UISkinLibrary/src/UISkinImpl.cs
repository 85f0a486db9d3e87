/*
 * Exposes DevExpress skinning through IUISkin using the process-wide SkinManager and
 * UserLookAndFeel defaults, so every call reads or changes shared global skin state. Initialize
 * registers the bonus skins, so calling it first lets their names show up in GetAllSkinName.
 */
using System.Collections.Generic;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using Belnevan.UIService;

namespace UISkinLibrary
{
    public class UISkinImpl : IUISkin
    {
        public UISkinImpl()
        {

        }
        public void Initialize()
        {
            DevExpress.UserSkins.BonusSkins.Register();
            SkinManager.EnableFormSkins();        
        }
        public List<string> GetAllSkinName()
        {
            List<string> allskin=new List<string>();
            // Lists only the skins registered at call time, in the manager's own order.
            foreach (SkinContainer skin in SkinManager.Default.Skins)
            {
                allskin.Add(skin.SkinName);
            }
            return allskin;
        }


        public string GetCurrentSkinName()
        {
           return UserLookAndFeel.Default.ActiveSkinName;
        }

        public void SetSkinName(string skinName)
        {
            // Changes the default look-and-feel, which is shared across the application.
            UserLookAndFeel.Default.SetSkinStyle(skinName);
        }
    }
}
