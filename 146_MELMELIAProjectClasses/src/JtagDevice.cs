/*
 * Wraps exactly one JtagCore as a JTAG device: Cores and AllBsdlFiles expose that core, and
 * assigning NCComponent passes the component on to it, which parses or clears its BSDL data. Clone
 * copies the core, and CompatVersion picks the project compatibility level from the core's AC
 * settings.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.Preamble;

#nullable enable

namespace MELMELIA.ProjectClasses
{
    public class JtagDevice : JtagDeviceBase, IDeepEquatable<JtagDevice>
    {
        private JtagCore m_core;

        /// <summary>
        /// Replacing the core attaches the device's existing observers to the new one, so its
        /// errors stay visible.
        /// </summary>
        public JtagCore Bsdl
        {
            get { return m_core!; }
            internal set
            {
                m_core = Guard.AgainstNull(value, nameof(value));
                m_observers.AttachAllTo(m_core);
            }
        }

        public override IEnumerable<MelmeliaFile> AllBsdlFiles => m_core.AllBsdlFiles;
        public override IEnumerable<JtagCore> Cores
        {
            get { yield return m_core; }
        }
        public override NCComponent? NCComponent
        {
            get => base.NCComponent;
            internal set
            {
                base.NCComponent = value;
                m_core.Component = value;
            }
        }

        /// <summary>
        /// Creates an unnamed core that is not within an MCD.
        /// </summary>
        public JtagDevice(string reference, MelmeliaFile fileName, IIoContext boardContext)
            : this(reference, new JtagCore("", false, fileName, boardContext)) { }

        public JtagDevice(string reference, JtagCore core) : base(reference)
        {
            m_core = core;
        }

        /// <summary>
        /// Copies the core through JtagCore's copy constructor, so the clone has its own settings
        /// and package list but no component.
        /// </summary>
        private JtagDevice(JtagDevice other) : base(other.Reference)
        {
            m_core = new JtagCore(other.Bsdl);
            NoWarn = other.NoWarn;
            Note = other.Note;
            Location = other.Location;
            Board = other.Board;
        }
        public override bool Attach(IErrorAndWarningObserver observer)
        {
            base.Attach(observer);
            return m_core.Attach(observer);
        }
        public override JtagDeviceBase Clone() => new JtagDevice(this);
        /// <summary>
        /// A functionally tested device goes to the visitor overload that also receives its
        /// TestDevice.
        /// </summary>
        public override void Visit(IDeviceVisitor visitor)
        {
            if (IsFunctionallyTested)
                visitor.Visit(this, TestDevice!);
            else
                visitor.Visit(this);
        }
        #region IEquatable

        public override bool DeepEquals(Device other) => DeepEquals(other as JtagDevice);
        public bool DeepEquals(JtagDevice other)
        {
            if (other == null) return false;
            if (!base.DeepEquals(other)) return false;
            if (!Bsdl.DeepEquals(other.Bsdl)) return false;
            return true;
        }
        public override int GetHashCode() => HashCode.Combine(base.GetHashCode(), Bsdl);

        #endregion
        #region Compatibility

        /// <summary>
        /// IgnoreDot6Stuck takes precedence. Otherwise, an AC instruction other than Extest needs
        /// the Dot6 level, and only the remaining case falls back to Base.
        /// </summary>
        internal CompatVersionInfo<ProjectCompatVersion> CompatVersion
        {
            get
            {
                if (m_core.IgnoreDot6Stuck)
                    return ProjectCompatVersion.IgnoreDot6Stuck.ToInfo(new[] { ToDescriptor().ToString() });
                if (m_core.AcInstruction != NCInstruction.Extest)
                    return ProjectCompatVersion.Dot6.ToInfo(new[] { ToDescriptor().ToString() });
                return ProjectCompatVersion.Base.ToInfo();
            }
        }

        #endregion
    }
}
