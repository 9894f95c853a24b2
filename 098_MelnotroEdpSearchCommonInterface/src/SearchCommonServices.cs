using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Melnotro.Edp.Search.Common.Interfaces
{
    /// <summary>
    /// One connected workspace/vault server and the addresses of its services.
    /// </summary>
    public interface IAfsConnectionInfo
    {
        string ServerUrl { get; }

        string SearchServiceUrl { get; }

        string ProjectsServiceUrl { get; }

        string Id { get; }

        string Name { get; }

        string UserGuid { get; }

        bool IsContentVault { get; }

        bool IsOffline { get; }

        bool IsFeatureSupported(string featureName);

        Task<string> GetSessionIdAsync();
    }

    /// <summary>
    /// The servers the host is connected to.
    /// </summary>
    public interface IAfsConnectionsProvider
    {
        IEnumerable<IAfsConnectionInfo> GetServers();

        IAfsConnectionInfo GetCurrentServer();
    }

    /// <summary>
    /// Turns server proxy records into the host's vault interfaces.
    /// </summary>
    public interface IUlbConverter
    {
        Rt_EDMS.IULB_ItemRevision AluRevisionToUlb(object aluItemRevision);

        Rt_EDMS.IULB_ItemRevisionLink AluRevisionLinkToUlb(object aluItemRevisionLink);

        Rt_EDMS.IULB_Folder AluFolderToUlb(object aluFolder);
    }

    /// <summary>
    /// Places a found component into the active document, directly or by drag and drop.
    /// </summary>
    public interface IComponentPlacer<T>
        where T : PlacementInfo
    {
        Task PlaceAsync(T info);

        bool IsPlacementPosible();

        Task StartDragAndDropAsync(Task<T> info, DragAndDropDetails dragAndDropDetails);
    }

    /// <summary>
    /// What happens around a placement (e.g. offering to install the library first).
    /// </summary>
    public interface IPlaceBehavior<T>
        where T : PlacementInfo
    {
        void PlaceComponent(string libraryGuid);
    }

    public interface ILogger
    {
        void Fatal(string message);

        void Info(string message);

        void Debug(string message);

        void Trace(string message);

        void Debug(string message, params object[] parameters);

        void Fatal(Exception exception, string message = null);

        void Debug(Exception exception, string message = null);

        void Trace(Exception exception, string message = null);

        void DebugIf(bool condition, string message);
    }

    public interface IDialogService
    {
        RT_ClientServerInterface.TDialogResult ConfirmYesNoEx(string message);
    }

    /// <summary>
    /// A host action shown as a command (caption, state, action).
    /// </summary>
    public interface IDxpCommand
    {
        string Caption { get; }

        bool IsEnabled { get; }

        bool IsVisible { get; }

        Action Action { get; }
    }
}

namespace Melnotro.Edp.Search.Common.Interfaces
{
    public static class StringExtensions
    {
        public static bool EqualOrdinal(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.Ordinal);
        }
    }
}

namespace Melnotro.Edp.Search.Common.Interfaces
{
    /// <summary>
    /// Runs requests to the host's SDK for the search sources.
    /// </summary>
    public interface ISdkRequestExecutor
    {
    }
}
