/*
 * Holds one deserialized comment notification. Json.NET fills the privately set Action and Data
 * properties from the "Action" and "Data" keys, and the handler matches Action against the six
 * action constants.
 */
namespace Melnotro.Comments.DataProvider.Notifications
{
    using Newtonsoft.Json;

    public class CommentNotification
    {
        public const string CommentThreadAddedAction = "CommentThreadAdded";
        public const string CommentThreadChangedAction = "CommentThreadChanged";
        public const string CommentThreadDeletedAction = "CommentThreadDeleted";
        public const string CommentAddedAction = "CommentAdded";
        public const string CommentChangedAction = "CommentChanged";
        public const string CommentDeletedAction = "CommentDeleted";

        [JsonProperty("Action")]
        public string Action { get; private set; }

        [JsonProperty("Data")]
        public NotificationData Data { get; private set; }
    }
}
