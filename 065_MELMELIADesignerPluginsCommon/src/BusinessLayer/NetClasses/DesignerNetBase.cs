/*
 * Gives designer nets name patterns that derived classes can use to decide IsPowerNet and
 * IsGroundNet. IgnorePatternWhitespace means the spaces around each | are not part of the match.
 * Both patterns exclude names ending in "pg" through a negative lookahead.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses
{
    public abstract class DesignerNetBase : IDesignerNet
    {
        const RegexOptions PowerNetOptions = RegexOptions.IgnorePatternWhitespace | RegexOptions.IgnoreCase;
        const RegexOptions GroundNetOptions = RegexOptions.IgnorePatternWhitespace | RegexOptions.IgnoreCase;

        /// <summary>
        /// "AGND" matches because gnd may appear anywhere, "0V" matches only at the start, and "0"
        /// matches only as the whole name. "GND_PG" does not match, because the lookahead sees the
        /// name end in "pg".
        /// </summary>
        static readonly Regex GroundNetRegex = new Regex(@"(gnd | ground | ^0v | ^0$ | vss)(?!.*pg$)", GroundNetOptions);
        /// <summary>
        /// The patterns are unanchored, so "+5V", "3V3", "1_8V" and "VCCIO" all match; "0V" does
        /// not, because plain voltages must start with a digit from 1 to 9.
        /// </summary>
        static readonly Regex PowerNetRegex = new Regex(@"[+\\-]?([1-9][0-9]*v | [0-9]+[_\\.][0-9]+v | [0-9]+v[0-9]+ | VDD | VCC | VBATT? | VREF)(?!.*pg$)", PowerNetOptions);

        protected bool IsGroundName() => GroundNetRegex.IsMatch(Name);
        protected bool IsPowerName() => PowerNetRegex.IsMatch(Name);

        public abstract bool IsPowerNet { get; }

        public abstract bool IsGroundNet { get; }

        /// <summary>
        /// The setter is protected internal, so the name can also be set within this assembly.
        /// </summary>
        public string Name { get; protected internal set; }

        public override string ToString() => Name;

        public abstract IEnumerable<string> LineIds { get; }

        public abstract IEnumerable<IDesignerPin> Pins { get; }
    }
}
