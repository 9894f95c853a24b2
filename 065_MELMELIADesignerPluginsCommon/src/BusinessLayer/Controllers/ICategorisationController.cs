/*
 * Maps references to the JTAG and passive device files they are categorised with, and adds or
 * removes those entries. ProjectControllerBase calls it for each component while populating a
 * board.
 */
using System.Collections.Generic;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers {
    public interface ICategorisationController {
        Dictionary<string, string> JtagDevices { get; }
        Dictionary<string, string> PassiveDevices { get; }

        bool AddJtagDevice(string reference, string bsdlPath);
        void RemoveJtagDevice(string reference);
        void AddPassiveDevices(IEnumerable<string> references, string pddFilePath);
        void RemovePassiveDevices(IEnumerable<string> references);
    }
}
