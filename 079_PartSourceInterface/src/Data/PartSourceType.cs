namespace PartSource.Interface.Data
{
    public enum PartSourceType
    {
        /// <summary>
        /// Zero is the default when no type is set.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Melnotro own cloud supplychian system
        /// </summary>
        Alnevio = 1,

        /// <summary>
        /// ODBC and local file system
        /// </summary>
        Odbc = 2,

        /// <summary>
        /// PartsSource in Melnotro Desinger non-cloud part searching and non-localized spare parts 
        /// </summary>
        Internal = 3
    }
}
