/*
 * Holds three text tags: a zip encoder type and two presentation types.
 */
using System;

namespace Rt_Publishing
{
    /// <summary> Interesting constants </summary>
    public class Consts
    {
        public const String cEncoderType_Zip = @"Zip";

        public const String cPresentationType_None = @"Presentation_None";

        public const String cPresentationType_Html = @"Presentation_Html";
    }
}
