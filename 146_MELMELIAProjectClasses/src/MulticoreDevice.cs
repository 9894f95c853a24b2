/*
 * A JTAG device whose cores and BSDL files all come from its McdFile. Resolving it builds the
 * generated board through McdBoardBuilder and keeps the returned handle. Detaching disposes that
 * handle, which removes the board, so a later resolve builds it anew.
 */
using System.Collections.Generic;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses
{
    public class MulticoreDevice : JtagDeviceBase, IDeepEquatable<MulticoreDevice>
    {
        public override IEnumerable<MelmeliaFile> AllBsdlFiles => File.AllBsdlFiles;
        public override IEnumerable<JtagCore> Cores => File.Cores;

        private McdElements m_elements;

        public readonly McdFile File;

        public MulticoreDevice(string reference, McdFile file) : base(reference)
        {
            File = file.AgainstNull("file");
        }

        /// <summary>
        /// The clone gets a cloned McdFile plus the same note, warning setting, board and location.
        /// </summary>
        private MulticoreDevice(MulticoreDevice other) : this(other.Reference, other.File.Clone())
        {
            Note = other.Note;
            NoWarn = other.NoWarn;
            Board = other.Board;
            Location = other.Location;
        }

        public override void Visit(IDeviceVisitor visitor)
        {
            if (IsFunctionallyTested)
                visitor.Visit(this, TestDevice);
            else
                visitor.Visit(this);
        }

        protected override bool ResolveDeviceAndCheck()
        {
            // An already resolved device returns early, so a second generated board is not built.
            if (Resolved)
                return true;

            if (!base.ResolveDeviceAndCheck())
                return false;

            // The builder's constructor throws if the board's circuit or the device's component is
            // missing.
            var builder = new McdBoardBuilder(this);
            m_elements = builder.Build();
            return true;
        }

        public override void Detach()
        {
            // The handle is cleared after disposal so a repeated Detach does not run the undo
            // twice.
            if (m_elements != null)
            {
                m_elements.Dispose();
                m_elements = null;
            }

            base.Detach();
        }

        public override bool Attach(IErrorAndWarningObserver observer)
        {
            // The base call's result is discarded; only the file's attach result is returned.
            base.Attach(observer);
            return File.Attach(observer);
        }

        public override JtagDeviceBase Clone() => new MulticoreDevice(this);

        public override void Accept(ProjectFileVisitor visitor)
        {
            visitor.Visit(this);
            base.Accept(visitor);
        }

        /// <summary>
        /// A device of any other type becomes null here and so compares unequal.
        /// </summary>
        public override bool DeepEquals(Device other) => DeepEquals(other as MulticoreDevice);
        public bool DeepEquals(MulticoreDevice other)
        {
            if (other == null)
                return false;

            if (!File.DeepEquals(other.File))
                return false;

            return base.DeepEquals(other);
        }

        public override int GetHashCode() => System.HashCode.Combine(base.GetHashCode(), File);
    }
}
