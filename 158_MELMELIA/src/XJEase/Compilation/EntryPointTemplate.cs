/*
 * Fills the target entry-point text resource by replacing {{name}} placeholders with the
 * namespace, the version family and the build directory.
 */
using System.Collections.Generic;
using System.CodeDom.Compiler;
using MELMELIA.XJEase.Properties;
using MELMELIA.Common;

namespace MELMELIA.XJEase.Compilation
{
    class EntryPointTemplate : TextTemplate
    {
        public string Namespace { get; set; }
        
        public EntryPointTemplate() : base(Resources.TargetEntryPoint)
        {
            PlaceholderStart = "{{";
            PlaceholderEnd = "}}";
        }

        /// <summary>
        /// Namespace is read when the parameters are built, so it has to be set before then.
        /// </summary>
        protected override Dictionary<string, string> GetParameters()
        {
            return new Dictionary<string, string>
            {
                {"namespace", Namespace},
                {"familyVersion", MelmeliaVersion.Family},
                {"buildDir", Melmelia.BinDir}
            };
        }
    }
}
