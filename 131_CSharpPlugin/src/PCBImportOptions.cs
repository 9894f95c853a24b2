/*
 * Holds three PCB import settings, reachable both as properties and through the
 * IMBA_PCBImportOptions get/set methods, which read and write the same properties. A shared static
 * default instance (free 3D bodies on, height limit off, limit 15) supplies the values that
 * ResetToDefaults copies in through those interface setters.
 */
using RT_MBA.GeneralConfiguration;

namespace CSharpPlugin
{
    public class PCBImportOptions : IMBA_PCBImportOptions
    {
        private DocumentViewInstance documentViewInstance;

        public bool ImportFree3DBodies { get; set; }
        public bool ImportUseComponentHeightLimit { get; set; }
        public int ImportComponentHeightLimit { get; set; }

        /// <summary>
        /// A single shared instance built with a null view. Changing its properties changes what
        /// every later ResetToDefaults applies.
        /// </summary>
        public static PCBImportOptions DefaultPCBImportOptions { get; } = new PCBImportOptions(null)
        {
            ImportFree3DBodies = true,
            ImportUseComponentHeightLimit = false,
            ImportComponentHeightLimit = 15
        };

        public PCBImportOptions(DocumentViewInstance documentViewInstance)
        {
            this.documentViewInstance = documentViewInstance;
        }

        /// <summary>
        /// Copies only the three values; this instance keeps its own documentViewInstance. A null
        /// argument throws a NullReferenceException.
        /// </summary>
        public void CopyFrom(PCBImportOptions other)
        {
            ((IMBA_PCBImportOptions)this).SetState_ImportFree3DBodies(other.ImportFree3DBodies);
            ((IMBA_PCBImportOptions)this).SetState_ImportUseComponentHeightLimit(other.ImportUseComponentHeightLimit);
            ((IMBA_PCBImportOptions)this).SetState_ImportComponentHeightLimit(other.ImportComponentHeightLimit);
        }

        public void ResetToDefaults()
        {
            this.CopyFrom(DefaultPCBImportOptions);
        }

        bool IMBA_PCBImportOptions.GetState_ImportFree3DBodies()
        {
            return this.ImportFree3DBodies;
        }

        void IMBA_PCBImportOptions.SetState_ImportFree3DBodies(bool argValue)
        {
            this.ImportFree3DBodies = argValue;
        }

        bool IMBA_PCBImportOptions.GetState_ImportUseComponentHeightLimit()
        {
            return this.ImportUseComponentHeightLimit;
        }

        void IMBA_PCBImportOptions.SetState_ImportUseComponentHeightLimit(bool argValue)
        {
            this.ImportUseComponentHeightLimit = argValue;
        }

        int IMBA_PCBImportOptions.GetState_ImportComponentHeightLimit()
        {
            return this.ImportComponentHeightLimit;
        }

        void IMBA_PCBImportOptions.SetState_ImportComponentHeightLimit(int argValue)
        {
            this.ImportComponentHeightLimit = argValue;
        }
    }
}
