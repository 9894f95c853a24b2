// Stand-in for the PCB-Investigator automation API: the viewer window the layout viewer embeds.
namespace PCBI.Automation
{
    /// <summary>A PCB-Investigator viewer window.</summary>
    public interface IPCBIWindow
    {
    }
}
