/*
 * Pairs a ModelSource value with a name in an immutable struct set only through its constructor.
 */
using SimModel.DataModels.ImplementationFiles;

namespace SimModel.Models
{
    public struct ModelSourceModel
    {
        public ModelSourceModel(ModelSource source, string name)
        {
            Source = source;
            Name = name;
        }

        public ModelSource Source { get; }

        public string Name { get; }
    }
}
