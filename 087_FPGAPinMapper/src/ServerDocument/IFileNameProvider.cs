/*
 * Source of a file name with a FileNameChanged event. The event's handler receives the provider
 * and a FileNameChangedEventArgs.
 */
namespace FPGA.PinMapper.ServerDocument
{
    public delegate void FileNameChangedEventHandler(IFileNameProvider sender, FileNameChangedEventArgs e);

    public interface IFileNameProvider
    {
        string FileName { get; }
        event FileNameChangedEventHandler FileNameChanged;
    }
}
