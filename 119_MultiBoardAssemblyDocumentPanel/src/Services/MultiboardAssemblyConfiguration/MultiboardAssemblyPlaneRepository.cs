/*
 * Reads one section view plane's options into a SectionViewPlaneOptionsDataObject and writes
 * changes back to the plane.
 */
using RT_MBA.ViewConfiguration;
using MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration;

namespace MultiBoardAssembly.DocumentPanel.Services.MultiboardAssemblyConfiguration
{
    public class MultiboardAssemblyPlaneRepository : MultiboardAssemblyRepositoryBase<SectionViewPlaneOptionsDataObject, IMBA_SectionViewPlaneOptions>
    {
        public MultiboardAssemblyPlaneRepository(IMBA_SectionViewPlaneOptions source) : base(source)
        {
        }

        public override SectionViewPlaneOptionsDataObject Read()
        {
            // Read returns a snapshot, so later changes on the plane are not reflected in it.
            return new SectionViewPlaneOptionsDataObject()
            {
                IsEnabled = Source.GetState_Enabled(),
                CanDisable = Source.GetState_CanDisable(),
                Name = Source.GetState_Name(),
                IsFlipped = Source.GetState_Flipped()
            };
        }

        public override void Write(SectionViewPlaneOptionsDataObject dataObject)
        {
            // Only the enabled and flipped flags are written, enabled before flipped; Name and
            // CanDisable are read-only here.
            Source.SetState_Enabled(dataObject.IsEnabled);
            Source.SetState_Flipped(dataObject.IsFlipped);
        }
    }
}
