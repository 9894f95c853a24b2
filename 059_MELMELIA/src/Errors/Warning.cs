using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using MELMELIA.Common;

namespace MELMELIA.Errors
{
    /// <summary>
    /// Represents a warning that may be passed to an instance of <see cref="IErrorAndWarningObserver"/>.
    ///
    /// These warnings will be presented to the user to aid them in keeping their design as robust as possible.
    ///
    /// </summary>
    public class Warning : ErrorBase, IEquatable<Warning>
    {
        /// <summary>
        /// Gets the error code identifier for this warning.
        /// </summary>
        public WarningId Id { get; }

        /// <summary>
        /// Only warnings whose id is a code carry a location link.
        /// </summary>
        public override bool HasLocationLink => Id.IsCode;

        /// <summary>
        /// Returns true if the main warning string (and all its optional
        /// details) should be suppressed from the command line interface.
        /// </summary>
        /// <value>Value to determine if all warnings of this instance should
        /// be suppressed.</value>
        public virtual bool Suppress
        {
            get
            {
                // Starts as suppressed and is cleared by any reason to show the warning.
                bool suppress = true;

                // A warning with no details and no suppressor is never suppressed; with no details
                // but a suppressor, the suppressor alone decides.
                if (Details.Count == 0 && Suppressor == null)
                    suppress = false;

                // Every detail must be suppressed; one unsuppressed detail shows the warning.
                foreach (ErrorDetail errorDetail in Details)
                {
                    if (!errorDetail.Suppressed)
                    {
                        suppress = false;
                        break;
                    }
                }

                // A suppressor that does not suppress overrides suppressed details.
                if (Suppressor?.SuppressWarnings == false)
                {
                    suppress = false;
                }

                return suppress;
            }
        }

        [CanBeNull]
        protected IWarningSuppressor Suppressor { get; set; }


        /// <summary>
        /// Creates an instance of <see cref="Warning"/>.
        /// </summary>
        /// <param name="code">The code for the warning type.</param>
        /// <param name="args">Any arguments to be passed along with the warning code.</param>
        public Warning(WarningId code, [CanBeNull, ItemCanBeNull] params object[] args) : this(code, default, args) { }

        /// <summary>
        /// Creates an instance of <see cref="Warning"/>.
        /// </summary>
        /// <param name="code">The code for the warning type.</param>
        /// <param name="loc">The location relevant to the warning.</param>
        /// <param name="args">Any arguments to be passed along with the warning code.</param>
        public Warning(WarningId code, FileLocation loc, [CanBeNull, ItemCanBeNull] params object[] args)
            : this(code, loc, code.Screens, FormattableStringFactory.Create(code.MessageFormat, code.TranslateMessageArgs(args))) { }

        /// <summary>
        /// Creates an instance of <see cref="Warning"/> with no defined warning code.
        /// </summary>
        /// <param name="message">The warning message.</param>
        public Warning([NotNull] FormattableString message) : this(FileLocation.Empty, message) { }

        /// <summary>
        /// Creates an instance of <see cref="Warning"/> with no defined warning code.
        /// </summary>
        /// <param name="loc">The location reference for the warning with no warning code.</param>
        /// <param name="message">The warning message.</param>
        public Warning(FileLocation loc, [NotNull] FormattableString message)
            : this(WarningId.None, loc, Array.Empty<ScreenId>(), message) { }

        private Warning(WarningId id, FileLocation location, [NotNull] IReadOnlyList<ScreenId> screens, [NotNull] FormattableString message)
            : base(location, screens, message)
        {
            Id = id;
        }

        [NotNull]
        public static Warning FromString([NotNull] string message) => new Warning(FormattableStringFactory.Create("{0}", message));

        public Warning Modify(FileLocation? newLocation = null, Func<FormattableString, FormattableString> newMessage = null)
        {
            // Defaulting to identity keeps the original message when only the location changes.
            if (newMessage == null) newMessage = x => x;

            // The copy keeps id, screens and suppressor; details are added one by one afterwards.
            var err = new Warning(Id, newLocation ?? Location, Screens, newMessage(RawMessage))
            {
                Suppressor = Suppressor
            };
            foreach (ErrorDetail detail in Details) err.AddDetail(detail);

            return err;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Warning);
        }

        public bool Equals(Warning other)
        {
            if (other == null) return false;
            // Ids are compared by reference, so each warning id is expected to be a single shared
            // instance.
            if (!ReferenceEquals(Id, other.Id)) return false;

            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(base.GetHashCode(), Id);
        }

        /// <summary>
        /// Set the <see cref="Suppressor"/>.  This may only be set once.
        /// </summary>
        public void SetMainWarningSuppressor(IWarningSuppressor s)
        {
            // Later calls are ignored once a suppressor is set.
            if (Suppressor == null) Suppressor = s;
        }

        /// <summary>
        /// Gets the formatted warning string.
        /// </summary>
        public override string ToString()
        {
            return Message;
        }

        /// <summary>
        /// Gets the not-localised unique identifier of the warning defined by all its parameters.
        /// </summary>
        public string GetUniqueIdentifier()
        {
            // Warnings without a code fall back to their localised message as the identifier.
            if (ReferenceEquals(Id, WarningId.None)) return Message;
            var sb = new System.Text.StringBuilder();
            sb.Append(Id.Name);
            // For example id name "X" with arguments 3 and a pin link gives "X|3|" followed by the
            // pin descriptor's long text; descriptors are used so the identifier does not depend
            // on link formatting.
            foreach (var arg in RawMessage.GetArguments())
            {
                sb.Append("|");
                if (arg is DescriptorLink p) sb.Append(p.Descriptor.ToString(true));
                else sb.Append(arg);
            }
            return sb.ToString();
        }
    }
}
