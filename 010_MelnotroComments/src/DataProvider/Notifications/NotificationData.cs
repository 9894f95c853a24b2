/*
 * Carries the payload of a comment notification and maps the service's JSON keys, such as
 * "ThreadGUID" and "CommentTEXT", onto readable property names. Both date fields are parsed with a
 * fixed month-first pattern.
 */
namespace Melnotro.Comments.DataProvider.Notifications
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    using System;

    public class NotificationData
    {
        [JsonProperty("ProjectGUID")]
        public string ManagedProjectId { get; set; }

        [JsonProperty("DocumentID")]
        public string DocumentUniqueId { get; set; }

        [JsonProperty("DocumentNAME")]
        public string DocumentName { get; set; }

        [JsonProperty("ThreadGUID")]
        public string ThreadId { get; set; }

        [JsonProperty("ThreadDATE")]
        [JsonConverter(typeof(CustomDateTimeConverter))]
        public DateTime ThreadDate { get; set; }

        [JsonProperty("ThreadDATA")]
        public string ThreadData { get; set; }

        [JsonProperty("ThreadSTATUS")]
        public string ThreadStatus { get; set; }

        [JsonProperty("CommentGUID")]
        public string CommentId { get; set; }

        [JsonProperty("CommentAUTHOR")]
        public string CommentAuthor { get; set; }

        [JsonProperty("CommentDATE")]
        [JsonConverter(typeof(CustomDateTimeConverter))]
        public DateTime CommentDate { get; set; }

        [JsonProperty("CommentTEXT")]
        public string CommentText { get; set; }

        public class CustomDateTimeConverter : IsoDateTimeConverter
        {
            /// <summary>
            /// Month comes before day and hours use the 24-hour clock. The quoted separators are
            /// matched literally, so a string without the seconds part fails to parse.
            /// </summary>
            public const string DateFormat = "MM'/'dd'/'yyyy HH':'mm':'ss";

            /// <summary>
            /// Setting DateTimeFormat makes the base converter read and write the marked properties
            /// with this exact pattern instead of its default ISO 8601 form.
            /// </summary>
            public CustomDateTimeConverter()
            {
                this.DateTimeFormat = DateFormat;
            }
        }
    }
}
