/*
 * Defines a template base class whose constructor runs the four abstract steps in a fixed order:
 * initialise, write, save, close. A subclass therefore produces its whole output during
 * construction.
 */
namespace FileWriterSpace {
    public abstract class FileWriter {
        protected SpisokSpace.Variant[] variants;

        protected string OutputPathFile;
        public string OutFile
        {
            get { return OutputPathFile; }
        }

        /// <summary>
        /// A subclass constructor body runs only after all four steps, so those steps cannot rely
        /// on state that the body sets.
        /// </summary>
        public FileWriter(SpisokSpace.Variant[] variants, string path_assembly) {
            Initialization(variants, path_assembly);
            Write();
            Save();
            Close();
        }
        protected abstract void Initialization(SpisokSpace.Variant[] variants, string path_assembly);
        protected abstract void Write();
        protected abstract void Save();
        protected abstract void Close();
    }
}
