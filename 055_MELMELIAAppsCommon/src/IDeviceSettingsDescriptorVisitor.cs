/*
 * Visitor with nine Visit overloads, one per device settings descriptor class listed, so callers
 * handle each descriptor type through double dispatch.
 */
namespace MELMELIA.AppsCommon
{
    public interface IDeviceSettingsDescriptorVisitor
    {
        void Visit(ConnectPDDDeviceDescriptor descriptor);

        void Visit(ExcludedDeviceDescriptor descriptor);

        void Visit(IgnoredDeviceDescriptor descriptor);

        void Visit(JTAGDeviceDescriptor descriptor);

        void Visit(JTAGTestDeviceDescriptor descriptor);

        void Visit(LogicDeviceDescriptor descriptor);

        void Visit(TestDeviceDescriptor descriptor);

        void Visit(UncategorisedDeviceDescriptor descriptor);

        void Visit(UnfittedDeviceDescriptor descriptor);
    }
}
