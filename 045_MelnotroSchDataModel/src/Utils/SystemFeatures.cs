using RT_ProductFeatureInterfaces;

namespace Melnotro.Sch.DataModel.Utils
{
    /// <summary>
    /// Wrapper class for ISystemFeatures
    /// </summary>
    public class SystemFeatures : ISystemFeatures
    {
        //Private data members.
        private bool isSystemLevelDesign;
        /// <summary>
        /// The fields are copied once in the constructor, so later changes to the product features
        /// are not seen by this instance.
        /// </summary>
        private bool fpgaDesign;
        private bool embeddedDesign;
        private bool obsoleteButSupportedFileTypes;
        private bool onlyManagedProjects;
        private bool melnotro365;

        /// <summary>
        /// Construnctor
        /// </summary>
        public SystemFeatures()
        {

            // Construction throws when no system features are available, so an instance always
            // holds values read from the product.
            this.Init();
        }

        /// <summary>
        /// Initialize SystemFeatures properties
        /// </summary>
        private void Init()
        {
            // ProductFeatures may be null; that case and a null GetSystemFeatures result both lead
            // to the exception below.
            ISystemFeatures systemFeatures = EDP.GlobalVars.ProductFeatures?.GetSystemFeatures();
            if (systemFeatures != null)
            {
                isSystemLevelDesign = systemFeatures.IsSystemLevelDesign();
                fpgaDesign = systemFeatures.FPGADesign();
                embeddedDesign = systemFeatures.EmbeddedDesign();
                obsoleteButSupportedFileTypes = systemFeatures.ObsoleteButSupportedFileTypes();
                onlyManagedProjects = systemFeatures.OnlyManagedProjects();
                melnotro365 = systemFeatures.Melnotro365();
            }
            else
            {
                // An AccessViolationException is thrown here, so callers must catch that type to
                // handle a missing feature provider.
                throw new System.AccessViolationException("SystemFeatures initialization failed");
            }
        }

        /// <summary>
        /// Wrapper for ISystemFeatures.IsSystemLevelDesign
        /// </summary>
        /// <returns>system level editing allowed</returns>
        public bool IsSystemLevelDesign()
        {
            return (isSystemLevelDesign);
        }

        /// <summary>
        /// Wrapper for ISystemFeatures.FPGADesign
        /// </summary>
        /// <returns>FPGA design flow active</returns>
        public bool FPGADesign()
        {
            return (fpgaDesign);
        }

        /// <summary>
        /// Wrapper for ISystemFeatures.EmbeddedDesign
        /// </summary>
        /// <returns>Embedded design flow active</returns>
        public bool EmbeddedDesign()
        {
            return (embeddedDesign);
        }

        /// <summary>
        /// Wrapper for ISystemFeatures.ObsoleteButSupportedFileTypes
        /// </summary>
        /// <returns>Obsolete but supported file types allowed</returns>
        public bool ObsoleteButSupportedFileTypes()
        {
            return (obsoleteButSupportedFileTypes);
        }

        /// <summary>
        /// Wrapper for ISystemFeatures.OnlyManagedProjects;
        /// </summary>
        /// <returns>Only managed projects allowed</returns>
        public bool OnlyManagedProjects()
        {
            return onlyManagedProjects;
        }

        /// <summary>
        /// Wrapper for ISystemFeatures.Melnotro365
        /// </summary>
        /// <returns>Melnotro365 active</returns>
        public bool Melnotro365()
        {
            return (melnotro365);
        }

    }
}
