/*
 * Exposes one IMBA_ViewConfiguration as typed repositories for 3D view options, section view
 * options and system colors, plus pass-through reset and options-form access. Each property read
 * wraps the configuration's current state object in a new repository. Callers therefore read and
 * write through that repository rather than holding cached data.
 */
using System.Collections.Generic;
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration;
using RT_ClientServerInterface;
using RT_MBA.ViewConfiguration;

namespace MultiBoardAssembly.DocumentPanel.Services.MultiboardAssemblyConfiguration
{
    public class MultiboardAssemblyDocumentRepository : IMultiboardAssemblyDocumentRepository
    {
        private readonly IMBA_ViewConfiguration source;

        public MultiboardAssemblyDocumentRepository(IMBA_ViewConfiguration source)
        {
            this.source = source;
        }

        public IMultiboardAssemblyRepository<View3DOptionsDataObject> View3DOptionsRepository
        {
            // A new wrapper is built on each access, and its state object is fetched from the
            // source each time.
            get { return new MultiboardAssembly3DViewRepository(source.GetState_View3DOptions()); }
        }

        public IMultiboardAssemblySectionViewRepository SectionViewOptionsRepository
        {
            get { return new MultiboardAssemblySectionViewRepository(source.GetState_SectionViewConfiguration()); }
        }

        public IEnumerable<IMultiboardAssemblyRepository<SystemColorDataObject>> SystemColorsRepositories
        {
            get
            {
                // Lazy: the count is read when enumeration starts and each option is fetched as it
                // is reached, so every enumeration queries the source again.
                int count = this.source.GetState_ColorOptionCount();
                for (int i = 0; i < count; i++)
                {
                    IMBA_ColorOption c = this.source.GetState_ColorOption(i);
                    yield return new MultiboardAssemblySystemColorRepository(c);
                }
            }
        }

        public void ResetToDefaults()
        {
            source.ResetToDefaults();
        }

        public IOptionsFormDataManager GetOptionsFormDataManager()
        {
            return source.GetState_OptionsFormDataManager();
        }
    }
}
