/*
 * Declares skin setup, listing all skin names, and getting or setting the current skin.
 */
using System.Collections.Generic;

namespace Belnevan.UIService
{
    public interface IUISkin
    {
        void Initialize();
        List<string> GetAllSkinName();
        string GetCurrentSkinName();
        void SetSkinName(string skinName);
    }
}
