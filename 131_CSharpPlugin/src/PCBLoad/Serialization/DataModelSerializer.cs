/*
 * Saves and loads an assembly document as a zip archive. Serialize writes settings.json first,
 * then per-part entries for PCB board and STEP model parts, then mates, tree and view
 * configuration, and reports progress at 100 units per super-assembly. Deserialize reads the same
 * entries back and finds parts by their ".partjson" extension. It then runs CheckVersion, which
 * can drop all mating pairs when the stored version does not match.
 */
using Melnotro.Edp.Framework;
using Melnotro.Edp.Framework.CrossSelect;
using Melnotro.Framework.Documents;
using Melnotro.Framework.Documents.API;
using Melnotro.Framework.Documents.Implementations;
using CSharpPlugin.FormsHelper.UI;
using CSharpPlugin.PCBLoad.Board.Items;
using CSharpPlugin.SDK;
using ProtoBuf;
using RT_MBA.DataModel;
using RT_MBA.Types;
using System.Collections.Generic;
using System.IO.Compression;
using System.IO;

namespace CSharpPlugin.PCBLoad.Serialization
{
	internal class DataModelSerializer
	{
		public static void Serialize(Document doc, IMBA_DocumentDataModel dataModel, string fileName)
		{

            // FileMode.Create replaces any existing file at fileName.
            using (System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write))
			{
				using (ZipArchive archive = new ZipArchive(fileStream, ZipArchiveMode.Create))
				{
                    var documentSettings = (dataModel as MBA2DocumentDataModel).GetDocumentSettings();
					// The settings version is normalized before writing, the same call
					// CheckVersion makes on load when versions differ.
					documentSettings.NormalizeVersion();
					DocumentSettingsSerializer.Serialize(documentSettings, archive);

                    var assembliesCollection = dataModel.GetSuperAssemblies() as MBA2ArrayList;

					// Each super-assembly gets 100 progress units; for example, three entries give
					// a range of 300.
					DXP.Utils.PercentInit("Saving MBA document...", assembliesCollection.GetCount() * 100);
                    foreach (var superAss in assembliesCollection.Items)
                    {
                        FakeProgressBar fakeProgressBar = new FakeProgressBar();
						fakeProgressBar.Start(() =>
						{
                            var type = (superAss as IMBA_PartDataModel).GetPartType();
                            // Part types other than PCB board and STEP model are skipped and leave
                            // no entries in the archive.
                            if (type == TMBAPartType.mpPCBBoard || type == TMBAPartType.mpstepModel)
                            {
                                PartSerializer.Serialize(superAss as PartDesignData, archive);
                            }
                        }, 1000);
                    }


                    // The mates, tree and view config entries come after all part folders;
                    // Deserialize looks them up by these serializers' fixed names.
                    MatesSerializer.Serialize((dataModel as MBA2DocumentDataModel).GetMates(), archive);
                    TreeSerializer.Serialize((dataModel as MBA2DocumentDataModel).GetTree(), archive);
                    ViewConfigSerializer.Serialize(doc.DocumentViewInstance.ViewConfig, archive);
                    DXP.Utils.PercentFinish();
                }
			}
		}

        public static void Deserialize(DocumentViewInstance viewInstance, IMBA_DocumentDataModel dataModel, string fileName,
            out List<PartDesignData> parts, out Parts.Matings.MatesCollection mates, out DocumentTreeNode tree, out DocumentSettings settings, out ViewConfiguration viewConfiguration)
        {
            // parts starts empty and settings starts as a default object, so a missing
            // settings.json yields defaults instead of null.
            parts = new List<PartDesignData>();
            settings = new DocumentSettings();
            using (System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                using (ZipArchive archive = new ZipArchive(fileStream, ZipArchiveMode.Read))
                {
                    var settingsEntry = archive.GetEntry(DocumentSettingsSerializer.FileName);
                    if (settingsEntry != null)
                    {
                        settings = DocumentSettingsSerializer.Deserialize(archive, settingsEntry);
                    }
                    foreach (var archEntry in archive.Entries)
                    {
                        var archEntryExt = System.IO.Path.GetExtension(archEntry.Name);
                        // Matches every entry whose file name ends in ".partjson", so each part's
                        // general.partjson is found whatever folder it sits in; geometry and STEP
                        // entries are read by PartSerializer itself.
                        if (archEntryExt == ".partjson")
                        {
                            var boardData = PartSerializer.Deserialize(archive, archEntry);
                            parts.Add(boardData);
                        }
                    }

                    // The mates and tree entries are read without a presence check, so the archive
                    // must contain both.
                    var matesDataEntry = archive.GetEntry(MatesSerializer.FileName);
                    mates = MatesSerializer.Deserialize(archive, matesDataEntry);
                    mates.SetDocumentViewInstance(viewInstance);

                    var treeEntry = archive.GetEntry(TreeSerializer.FileName);
                    tree = TreeSerializer.Deserialize(archive, treeEntry);

                    // View configuration is optional, and callers get null when the archive has no
                    // view entry.
                    viewConfiguration = null;
                    var viewConfigEntry = archive.GetEntry(ViewConfigSerializer.FileName);
                    if (viewConfigEntry != null)
                    {
                        viewConfiguration = ViewConfigSerializer.Deserialize(archive, viewConfigEntry);
                    }
                }
            }

            // Runs after the archive is closed and can clear mates that were read without error.
            CheckVersion(ref parts, ref mates, ref tree, ref settings);
        }

		/// <summary>
		/// When the stored version is not an exact match, or settings are absent, all mating pairs
		/// are dropped and the settings version, if there are settings, is normalized.
		/// </summary>
		public static void CheckVersion(ref List<PartDesignData> parts, ref Parts.Matings.MatesCollection mates, ref DocumentTreeNode tree, ref DocumentSettings settings)
		{
			// Coming from Deserialize, settings is non-null unless the stored JSON itself
			// deserializes to null, which counts as NotPresent.
			var studyStatus = settings == null ? DocumentVersion.Quality.NotPresent : settings.CheckVersion();
			if (studyStatus < DocumentVersion.Quality.NeedRollback || studyStatus != DocumentVersion.Quality.Matched)
                {
                    mates.MatingPairs.Clear();
					if (settings != null) settings.NormalizeVersion();
                }
		}


	}
}
