// The host's client objects as the providers name them in namespace DXP.
namespace DXP
{
    public interface IClient : RT_ClientServerInterface.IClient
    {
    }

    public interface IClientAPI_Interface : RT_ClientServerInterface.IClientAPI_Interface
    {
        /// <summary>The file name suffix of images for the current display scaling (e.g. "@2x").</summary>
        string GetDpiScalingSuffix();
    }
}
