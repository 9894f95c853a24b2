/*
 * Holds the section view state plus the cutout flip, read and written by
 * MultiboardAssemblySectionViewRepository.
 */
using RT_MBA.Types;

namespace MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration
{
    public class SectionViewOptionsDataObject
    {
        public TMBASectionViewState SectionViewState { get; set; }

        public bool IsInvertCuttout { get; set; }
    }
}
