/*
 * A pin identified by number, with its net and owning component reference.
 */
namespace MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses {
    public interface IDesignerPin {
        string Number { get; }
        IDesignerNet Net { get; }
        string ComponentReference { get; }
    }
}
