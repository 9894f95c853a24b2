/*
 * Colours the designer's nets by JTAG access kind: read/write, read, write, TAP, power and none.
 * Each of these methods takes a progress sink plus bold and save flags. Separate calls show the
 * initial access, hide it, and run before and after colours are set.
 */
using System;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers {
    public interface INetColouringController {
        void ShowInitialJtagAccess();
        /// <summary>
        /// save defaults to true when the caller omits it.
        /// </summary>
        void HideJtagAccess(bool save = true);
        void ShowReadWriteAccess(IProgress<Progress> progress, bool bold, bool save);
        void ShowReadAccess(IProgress<Progress> progress, bool bold, bool save);
        void ShowWriteAccess(IProgress<Progress> progress, bool bold, bool save);
        void ShowTapAccess(IProgress<Progress> progress, bool bold, bool save);
        void ShowPowerAccess(IProgress<Progress> progress, bool bold, bool save);
        void ShowNoAccess(IProgress<Progress> progress, bool bold, bool save);
        void PreSettingColours();
        void PostSettingColours();
    }
}
