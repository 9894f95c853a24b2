namespace MELMELIA.Hwif
{
    /// <summary>
    /// One licence of a module held by a user on a host: checked out, or only reserved for them.
    /// </summary>
    public class CheckedOutLicence
    {
        public CheckedOutLicence(string feature, string username, string host, bool isReservation)
        {
            Feature = feature;
            Username = username;
            Host = host;
            IsReservation = isReservation;
        }

        /// <summary>The licence server's name of the module (its <see cref="FeatureNameAttribute"/>).</summary>
        public string Feature { get; }

        public string Username { get; }

        public string Host { get; }

        public bool IsReservation { get; }
    }
}
