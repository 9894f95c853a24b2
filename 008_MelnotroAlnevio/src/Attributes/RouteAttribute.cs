using System;

namespace Melnotro.Alnevio.Attributes
{
    /// <summary>
    /// Names the service path a request DTO is posted to; AlnevioClient appends Path to the base address.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class RouteAttribute : Attribute
    {
        public RouteAttribute(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public string Verbs { get; set; }

        public string Summary { get; set; }

        public string Notes { get; set; }
    }
}
