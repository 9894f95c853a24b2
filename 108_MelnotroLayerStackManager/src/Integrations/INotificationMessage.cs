namespace Melnotro.LayerStackManager.Integrations
{
    /// <summary>Marks the messages an integration service sends the host about the editor (selection, entity changes).</summary>
    public interface INotificationMessage
    {
    }
}
