/*
 * Holds the runtime dialog settings: confirmation messages and flags for start, pass and fail, an
 * optional start image and whether user comments are allowed. Resolve checks the image path
 * through the project's file access and keeps a watched file for it, and Detach releases that
 * watch; a Resolve that reaches the image creation disposes the previous watch first.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;

namespace MELMELIA.ProjectClasses
{
    [XmlType("RuntimeInfo")]
    public class RuntimeInfo : FutureProofSerializationBase
    {
        public const string DefaultStartMessage = "XJRunner is about to start testing the current circuit. Continue?";
        public const string DefaultPassMessage = "XJRunner has finished testing this circuit.\r\nResult: Passed.";
        public const string DefaultFailMessage = "XJRunner has finished testing this circuit.\r\nResult: Failed.";

        [XmlElement("ConfirmStartMsg"), DefaultValue(DefaultStartMessage)]
        public CDataElement ConfirmStartMsg { get; set; }

        [XmlElement("ConfirmStartImagePath")]
        public string ConfirmStartImagePath { get; set; }

        [XmlElement("ConfirmPassedMsg"), DefaultValue(DefaultPassMessage)]
        public CDataElement ConfirmPassedMsg { get; set; }

        [XmlElement("ConfirmFailedMsg"), DefaultValue(DefaultFailMessage)]
        public CDataElement ConfirmFailedMsg { get; set; }

        /// <summary>
        /// With DefaultValue(false), XmlSerializer omits these flags when false, and reading a file
        /// without them leaves the false set by the constructor.
        /// </summary>
        [DefaultValue(false)]
        public bool ConfirmStart { get; set; }

        [DefaultValue(false)]
        public bool ConfirmPassed { get; set; }

        [DefaultValue(false)]
        public bool ConfirmFailed { get; set; }

        /// <summary>
        /// Set if the circuit can be edited before, after, or during the test process.
        /// </summary>
        [DefaultValue(false)]
        public bool AllowUserComments { get; set; }

        /// <summary>
        /// The project this runtime info is associated with.
        /// This is populated on loading since 'Project' stores an instance of RuntimeInfo.
        /// </summary>
        [XmlIgnore]
        internal Project Project { get; set; }

        private WatchedFile? m_confirmStartImageFile;

        public RuntimeInfo()
        {
            ConfirmStartMsg = DefaultStartMessage;
            ConfirmPassedMsg = DefaultPassMessage;
            ConfirmFailedMsg = DefaultFailMessage;
            ConfirmStart = false;
            ConfirmPassed = false;
            ConfirmFailed = false;
            AllowUserComments = false;
        }

        public RuntimeInfo Clone()
        {
            return (RuntimeInfo)MemberwiseClone();
        }

        internal Error? Resolve(Project project)
        {
            // No image configured is not an error.
            if (string.IsNullOrEmpty(ConfirmStartImagePath))
            {
                return null;
            }

            // An invalid path returns before any file is created, leaving any watch from an
            // earlier call in place.
            if(!PathUtils.IsPathValid(ConfirmStartImagePath))
            {
                return CreateError($"Invalid image file path ({ConfirmStartImagePath})");
            }

            var file = project.Io.CreateFile(ConfirmStartImagePath, MelmeliaFileType.ImageFile);

            // The previous watch is disposed before replacing, so the object holds at most one.
            m_confirmStartImageFile?.Dispose();
            m_confirmStartImageFile = new WatchedFile(file, project.Files);

            // The watch is set up before this check, so a missing image still has a watch while
            // the error is returned.
            if(!project.Io.Access(ConfirmStartImagePath, AccessMode.Read, false))
            {
                return CreateError($"Image file does not exist ({ConfirmStartImagePath})");
            }

            return null;
        }

        /// <summary>
        /// Disposes the image watch; calling it again does nothing more since the field is then
        /// null.
        /// </summary>
        internal void Detach()
        {
            m_confirmStartImageFile?.Dispose();
            m_confirmStartImageFile = null;
        }

        private static Error CreateError(FormattableString message)
        {
            // Messages are prefixed with "Runtime Dialogs: " and tagged with the runtime window
            // screen.
            return new Error($"Runtime Dialogs: {message}")
            {
                Screens = new[] { ScreenId.RuntimeWindow }
            };
        }
    }
}
