/*
 * A single process-wide anti-aliasing flag, false until set, read by any code that checks it.
 */
namespace Melnotro.GeometryMaker
{
    public static class RenderingSettings
    {
        public static bool UseAntiAliasing { get; set; }
    }
}
