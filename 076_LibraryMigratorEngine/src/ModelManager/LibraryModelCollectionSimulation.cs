/*
 * Keeps simulation models that callers add one at a time instead of reading them from a library
 * file, so InitializeData does nothing and succeeds. AddModel identifies a model by a hash over
 * its name, its file content and all its data fields. When the same hash is added again, it
 * returns the model that already exists.
 */
namespace LibraryMigrator.Engine.ModelManager
{
    using System;
    using System.Collections.Generic;
    using LibraryMigrator.Engine.ModelManager.Types;

    public class LibraryModelCollectionSimulation : LibraryModelCollectionBase
    {
        public LibraryModelCollectionSimulation(string baseDirectory) : base(baseDirectory)
        {
        }

        public override ModelLibraryType GetCollectionType()
        {
            return ModelLibraryType.Simulation;
        }

        public override bool InitializeData(string libraryFilePath)
        {
            return true;
        }

        public override LibraryModel AddModel(string name, object entity)
        {
            SimulationModelData data = entity as SimulationModelData;
            if (data == null)
            {
                return null;
            }
            // A model file, when given, is exported first so that both the hash and the stored
            // path refer to a readable copy.
            string simFilePath = string.Empty;
            if (!string.IsNullOrEmpty(data.FilePath))
            {
                simFilePath = ExportVFSFile(data.FilePath);
            }
            string hash = GetSimModelHash(name, data, simFilePath);

            LibraryModel existModel = FindModelByHash(hash);
            if (existModel != null)
            {
                return existModel;
            }
            // Overwrites the caller's data object, but only for a new model; when a match is found
            // above, data is left untouched.
            data.FilePath = simFilePath;
            // No name check here, so two models may share a name as long as their hashes differ.
            LibraryModelCollectionItem item = AddNewItem(name, data, false);

            item.Model = CreateModel(name, data);
            // CreateModel leaves the hash empty, so it is set here.
            item.Model.Hash = hash;

            return item.Model;
        }

        protected override LibraryModel CreateModel(string name, object entity)
        {
            SimulationModelData data = entity as SimulationModelData;
            if (data == null)
            {
                return null;
            }
            return new LibraryModel(ModelType.Simulation, name, string.Empty, data.Description, string.Empty, entity);
        }

        public string GetSimModelHash(string name, SimulationModelData data, string filePath)
        {
            string fileHash = string.Empty;
            if (!string.IsNullOrEmpty(filePath))
            {
                fileHash = DXP.Utils.GetFileMD5Hash(filePath);
            }
            List<string> strList = new List<string>()
            {
                "ModelName=" + name,
                "ModelFileHash=" + fileHash
            };
            if (data != null)
            {
                strList.Add("Description=" + data.Description);
                strList.Add("Kind=" + data.Kind);
                strList.Add("SubKind=" + data.SubKind);
                strList.Add("Netlist=" + data.Netlist);
                strList.Add("SpicePrefix=" + data.SpicePrefix);
                strList.Add("PortMap=" + data.PortMap);
                strList.Add("ExcludedParts=" + data.ExcludedParts);
                foreach (KeyValuePair<string, string> item in data.Parameters)
                {
                    strList.Add(item.Key + "=" + item.Value);
                }
            }
            // Sorting makes the hash independent of order, so parameters [("A","1"),("B","2")] and
            // the reverse hash alike. A null field concatenates as empty, so null and empty values
            // also hash alike.
            strList.Sort();
            return DXP.Utils.GetStringMD5Hash(String.Join("|", strList));
        }
    }
}
