namespace Melnotro.GeometryMaker
{
    /// <summary>
    ///     Коды ошибок DirectX, требующие пересоздания устройства
    /// </summary>
    public static class DirectXErrorCodes
    {
        /// <summary>
        /// These are HRESULTs stored as signed ints; when one is reported, the device or render
        /// target has to be rebuilt.
        /// </summary>
        public const int DxgiErrorDeviceRemoved = -2005270523;
        public const int D2DErrRecreateTarget = -2003238900;
    }
}
