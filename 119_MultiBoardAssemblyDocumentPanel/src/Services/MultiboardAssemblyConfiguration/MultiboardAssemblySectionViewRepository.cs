/*
 * Reads and writes the section view state and cutout flip of one IMBA_SectionViewConfiguration. It
 * also hands out a plane repository for each plane that the configuration holds.
 */
using System.Collections.Generic;
using MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration;
using RT_MBA.Types;
using RT_MBA.ViewConfiguration;
using MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyTree;
using Melnotro.Designer.MultiBoardAssembly.Contracts;

namespace MultiBoardAssembly.DocumentPanel.Services.MultiboardAssemblyConfiguration
{
    public class MultiboardAssemblySectionViewRepository : MultiboardAssemblyRepositoryBase<SectionViewOptionsDataObject, IMBA_SectionViewConfiguration>, IMultiboardAssemblySectionViewRepository
    {
        public MultiboardAssemblySectionViewRepository(IMBA_SectionViewConfiguration source) : base(source)
        {
        }

        public override SectionViewOptionsDataObject Read()
        {
            // Each Read builds a new snapshot; IsInvertCuttout carries the source's FlipCutoutZone
            // flag in both directions.
            return new SectionViewOptionsDataObject()
            {
                SectionViewState = Source.GetState_SectionViewState(),
                IsInvertCuttout = Source.GetState_FlipCutoutZone()
            };
        }

        public override void Write(SectionViewOptionsDataObject dataObject)
        {
            // The view state is written before the cutout flip.
            Source.SetState_SectionViewState(dataObject.SectionViewState);
            Source.SetState_FlipCutoutZone(dataObject.IsInvertCuttout);
        }

        public IEnumerable<IMultiboardAssemblyRepository<SectionViewPlaneOptionsDataObject>> PlaneRepositories
        {
            get
            {
                // Lazy: the plane count is read when enumeration starts and each plane is fetched
                // as it is reached, so every enumeration yields fresh repositories.
                int count = this.Source.GetState_PlaneCount();
                for (int i = 0; i < count; i++)
                {
                    IMBA_SectionViewPlaneOptions p = this.Source.GetState_Plane(i);
                    yield return new MultiboardAssemblyPlaneRepository(p);
                }
            }
        }
    }
}
