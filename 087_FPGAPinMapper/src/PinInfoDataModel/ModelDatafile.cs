/*
 * Keeps a data file's full path, fixed at construction, and an ordered list of entity names that
 * are appended one at a time and read back by count and by zero-based index.
 */
using System.Collections.Generic;
using RT_IntegratedLibrary;

namespace FPGA.PinMapper.PinInfoDataModel
{
    public class ModelDatafile : IModelDatafile
    {
        private readonly string fullPath;
        private readonly List<string> entities = new List<string>();

        public ModelDatafile(string fullPath)
        {
            this.fullPath = fullPath;
        }

        public string FullPath()
        { 
            return fullPath; 
        }

        public void AddEntity(string name)
        {
            entities.Add(name);
        }

        public int EntityCount()
        {
            return entities.Count;
        }

        public string EntityName(int index)
        {
            // The index is not checked here, so an out-of-range value makes the List throw
            // ArgumentOutOfRangeException.
            return entities[index];
        }
    }
}
