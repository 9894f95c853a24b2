/*
 * Shared base for JTAG devices, whose BSDL data lives in the JtagCore objects exposed by Cores.
 * Warning suppression and detaching are forwarded to every core. Resolution also pushes the stuck
 * setting, which is on when any core has it. Functional test state is a TestDevice kept paired
 * with the FunctionallyTested type flag.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.NetClasses;

#nullable enable

namespace MELMELIA.ProjectClasses
{
    public abstract class JtagDeviceBase : Device, IProjectFile
    {
        public abstract IEnumerable<MelmeliaFile> AllBsdlFiles { get; }
        public abstract IEnumerable<JtagCore> Cores { get; }
        /// <summary>
        /// Setting NoWarn on the device also sets it on each core.
        /// </summary>
        public override bool NoWarn
        {
            get => base.NoWarn;
            set
            {
                base.NoWarn = value;
                Cores.ForEach((c) => { c.NoWarn = value; });
            }
        }

        public bool IsFunctionallyTested => TestDevice != null;
        public TestDevice? TestDevice { get; private set; }

        protected JtagDeviceBase(string reference) : base(reference, NCCompType.BoundaryComponent) { }

        public abstract JtagDeviceBase Clone();

        #region Resolving

        /// <summary>
        /// Does work only while unresolved. On a successful resolve, the component gets NoWarn and
        /// IgnoreDot6Stuck. Returns the Resolved flag rather than the base result.
        /// </summary>
        protected override bool ResolveDeviceAndCheck()
        {
            if (!Resolved)
            {
                bool res = base.ResolveDeviceAndCheck();
                if (res)
                {
                    NCComponent.SuppressWarnings = NoWarn;
                    NCComponent.IgnoreDot6Stuck = Cores.Any(c => c.IgnoreDot6Stuck);
                }
            }
            return Resolved;
        }

        #endregion

        public override void Detach()
        {
            if (Resolved)
            {
                Resolved = false;
                TestDevice?.Detach();
            }
            Cores.ForEach((c) => { c.Detach(); });
            ClearAllChecks();
            Cores.ForEach((c) => { c.Detach(); });
        }

        /// <summary>
        /// Keeps TestDevice and the FunctionallyTested flag in step. UnsetFunctionallyTested
        /// returns the previous test device, or null.
        /// </summary>
        internal void SetFunctionallyTested(TestDevice testDevice)
        {
            TestDevice = testDevice;
            Type |= NCCompType.FunctionallyTested;
        }

        internal TestDevice? UnsetFunctionallyTested()
        {
            var td = TestDevice;
            TestDevice = null;
            Type &= ~NCCompType.FunctionallyTested;
            return td;
        }

        /// <summary>
        /// A null TestDevice on this side matches only a null on the other. A non-null one defers
        /// to its own DeepEquals.
        /// </summary>
        public bool DeepEquals(JtagDeviceBase other)
        {
            if (other == null) return false;
            if (!base.Equals(other)) return false;
            if (NoWarn != other.NoWarn) return false;
            if (TestDevice == null && other.TestDevice != null) return false;
            if (TestDevice != null && !TestDevice.DeepEquals(other.TestDevice)) return false;
            return true;
        }

        public virtual void Accept(ProjectFileVisitor visitor) => visitor.Visit(this);
    }
}
