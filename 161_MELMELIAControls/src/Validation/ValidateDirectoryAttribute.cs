/*
 * Accepts a string only when PathUtils considers it both a valid directory name and absolute;
 * anything else, including non-string values, which become null here, fails with a result naming
 * the validated member.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MELMELIA.IO;

namespace MELMELIA.Controls.Validation
{
    public class ValidateDirectoryAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var dir = value as string;
            if (PathUtils.IsDirectoryNameValid(dir) &&
                PathUtils.IsAbsolute(dir))
            {
                return ValidationResult.Success;
            }
            return new ValidationResult("Not a valid directory name", new List<string> { validationContext.MemberName });
        }
    }
}
