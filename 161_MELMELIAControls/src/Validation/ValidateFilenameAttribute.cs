/*
 * Checks that a string is a single valid file name without directory separators, then applies the
 * optional Extension rule: a matching extension always passes, a missing one passes unless
 * ExtensionRequired is set, and a different one fails.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MELMELIA.IO;

namespace MELMELIA.Controls.Validation
{
    public class ValidateFilenameAttribute : ValidationAttribute
    {
        private string m_extension;

        public string Extension
        {
            get => m_extension;
            // The stored value always starts with a dot, so both "txt" and ".txt" become ".txt",
            // and the error messages show it dotted.
            set => m_extension = value.StartsWith(".") ? value : "." + value;
        }

        public bool ExtensionRequired { get; set; }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // The default behaviour when ExtensionRequired = false:
            // If the filename contains an extension that is correct, return success.
            // If the filename does not contain a file extension, return success. (e.g. README -> good)
            // Otherwise, return error.

            var filename = value as string;

            ValidationResult Error(string errorMsg)
            {
                return new ValidationResult(errorMsg, new List<string> { validationContext.MemberName });
            }

            bool ContainsInvalidCharacters()
            {
                // More than one part from PathUtils.Split means the value is a path, not a bare
                // name.
                if (PathUtils.Split(filename).Count > 1)
                {
                    return true;
                }

                if (!PathUtils.IsPathValid(filename))
                {
                    return true;
                }

                if (filename.Contains(System.IO.Path.DirectorySeparatorChar) ||
                    filename.Contains(System.IO.Path.AltDirectorySeparatorChar))
                {
                    return true;
                }

                return false;
            }

            // A null or non-string value is reported as invalid characters, before any extension
            // check.
            if (filename == null || ContainsInvalidCharacters())
            {
                return Error("Filename contains invalid characters");
            }

            if (string.IsNullOrEmpty(Extension))
            {
                return ValidationResult.Success;
            }

            if (PathUtils.HasExtension(filename, Extension))
            {
                return ValidationResult.Success;
            }

            if (ExtensionRequired)
            {
                return Error("File extension must be " + Extension);
            }

            // With Extension ".txt" and ExtensionRequired false, "README" passes here, while
            // "data.csv" has an extension and fails.
            if (System.IO.Path.HasExtension(filename))
            {
                return Error("If specified, the file extension must be " + Extension);
            }

            return ValidationResult.Success;
        }
    }
}
