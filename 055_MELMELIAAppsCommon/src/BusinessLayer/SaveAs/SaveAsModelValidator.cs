/*
 * Checks a Save As form before saving. It applies the model's own validation rules first, then the
 * length limits on the full destination project path, then any extra path checks supplied by the
 * caller. The full path comes from ISavePathCalculator, so it is built from the same project files
 * and layout choice that the save uses.
 */
using System.ComponentModel.DataAnnotations;
using System.IO;
using Autofac;
using MELMELIA.Controls.Validation;
using MELMELIA.AppsCommon.PresentationLayer.Dialogs.SaveAs;
using MELMELIA.AppsCommon.PresentationLayer.ViewModels;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
    [LifetimeAttribute(Lifetime.InstancePerDependency)]
    class SaveAsModelValidator
    {
        private const int MaxPathLength = 260;
        private const int MaxDirectoryPathLength = 248; // See http://msdn.microsoft.com/en-us/library/aa365247%28v=VS.85%29.aspx#maxpath

        private readonly ISavePathCalculator m_savePathCalculator;
        private readonly System.Collections.Generic.IEnumerable<PathValidation> m_extraValidators;

        public SaveAsModelValidator(ISavePathCalculator savePathCalculator, params PathValidation[] additionalPathValidation)
        {
            m_savePathCalculator = savePathCalculator;
            m_extraValidators = additionalPathValidation;
        }

        /// <summary>
        /// Returns true with fullPath set only when every check passes. When field validation
        /// errors exist, it returns false without computing a path, and fullPath stays null.
        /// </summary>
        public bool ValidateModel(SaveAsViewModel model, ISaveAsDialog dialog, out string fullPath)
        {
            fullPath = null;

            var errors = ModelValidator.ValidateModel(model, dialog);

            if (errors.Count > 0)
            {
                return false;
            }

            if (!ValidatePath(model, out var errorMsg, out fullPath))
            {
                // Either field can make the path too long, so the same message is shown on both.
                dialog.SetError(nameof(SaveAsViewModel.Directory), errorMsg, null);
                dialog.SetError(nameof(SaveAsViewModel.Filename), errorMsg, null);
                return false;
            }

            return true;
        }

        private bool ValidatePath(SaveAsViewModel model, out string errorMsg, out string fullPath)
        {
            // DontCopyFiles.None means no file is excluded when the directory structure is worked
            // out for this check.
            fullPath = m_savePathCalculator.GetFullProjectPath(model.Directory, model.Filename, model.KeepDirectoryStructure, DontCopyFiles.None);
            return ValidatePath(fullPath, out errorMsg);
        }

        private bool ValidatePath(string fullPath, out string errorMsg)
        {
            // Checks stop at the first failure. For example, a 255-character path whose directory
            // part has 250 characters passes this test but fails the 248-character directory limit
            // below.
            if (fullPath.Length > MaxPathLength)
            {
                return PathTooLong(out errorMsg);
            }

            if (!ValidateDirectoryPathLength(fullPath, out errorMsg))
            {
                return false;
            }

            // Extra validators run in the order given, and the first one to fail supplies the
            // message.
            foreach (PathValidation pathValidation in m_extraValidators)
            {
                if (!pathValidation.Validate(fullPath, out errorMsg))
                {
                    return false;
                }
            }

            return true;
        }

        private static bool ValidateDirectoryPathLength(string fullPath, out string errorMsg)
        {
            try
            {
                // GetDirectoryName may itself throw PathTooLongException on very long input; that
                // case is reported with the same message as an over-length directory.
                string dir = Path.GetDirectoryName(fullPath);

                if (dir.Length > MaxDirectoryPathLength)
                {
                    return PathTooLong(out errorMsg);
                }
            }
            catch (PathTooLongException)
            {
                return PathTooLong(out errorMsg);
            }

            errorMsg = null;
            return true;
        }

        private static bool PathTooLong(out string errorMsg)
        {
            errorMsg = "Path is too long";
            return false;
        }
    }
}
