/*
 * Describes a named impedance target: a profile type, a nominal impedance and a tolerance, with a
 * custom and an automatic name. Setters go through SetAndNotify of the ObservableObject base.
 * TransmissionLine reads the Type of the profile it is built with to decide whether it is
 * differential or coplanar.
 */
using System;

using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure.Data;

namespace Melnotro.LayerStackManager.Implementation.DataModel
{
    public class ImpedanceProfile : ObservableObject, IImpedanceProfile
    {
        public ImpedanceProfile(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; }

        public string CustomName
        {
            get { return customName; }
            set { SetAndNotify(ref customName, value); }
        }

        public string AutoName
        {
            get { return autoName; }
            set { SetAndNotify(ref autoName, value); }
        }

        public ImpedanceProfileType Type
        {
            get { return type; }
            set { SetAndNotify(ref type, value); }
        }

        public ElectricResistanceValue Impedance
        {
            get { return impedance; }
            set { SetAndNotify(ref impedance, value); }
        }

        public RelativePercentValue Tolerance
        {
            get { return tolerance; }
            set { SetAndNotify(ref tolerance, value); }
        }

        /// <summary>
        /// Keeps the same Id and copies the backing fields directly, so no setter runs on the new
        /// instance.
        /// </summary>
        public ImpedanceProfile Clone()
        {
            return new ImpedanceProfile(Id)
            {
                autoName = autoName,
                impedance = impedance,
                customName = customName,
                tolerance = tolerance,
                type = type
            };
        }
        
        private string customName;
        
        private string autoName;

        private ImpedanceProfileType type;
        
        private ElectricResistanceValue impedance;

        private RelativePercentValue tolerance;
    }

}
