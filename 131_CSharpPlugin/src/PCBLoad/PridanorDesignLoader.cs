/*
 * Turns a PCB board document into a PartDesignData part for the assembly, or builds such a part
 * from a single STEP file. UpdatePCB refreshes an existing part and LoadPCB creates a new one.
 * Both start the "PCB" server, open the board through GetBoardByName, then run the same collection
 * sequence: offset, layer map, nets, sorted primitives, cutouts, layers, regions, mates, Z
 * extents, holes, 2D geometry, components, masks and nets. A failed check before collection
 * returns a PartLoadingResultType value instead of throwing, but exceptions raised during
 * collection still propagate. LoadStep needs no server and wraps the file's bytes as one component
 * with one model.
 */
using Melnotro.Edp.Framework;
using Melnotro.Framework.Documents.Implementations;
using CSharpPlugin.PCBLoad.Board.Items;
using CSharpPlugin.PCBLoad.Board.Utils;
using CSharpPlugin.SDK;
using CSharpPlugin.Utils;
using RT_ClientServerInterface;
using RT_MBA;
using RT_MBA.DataModel;
using RT_MBA.Types;
using RT_PCB;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace CSharpPlugin.PCBLoad
{
    public static class PridanorDesignLoader
    {
        /// <summary>
        /// Outcome of UpdatePCB or LoadPCB; each value other than Success names the check that
        /// stopped the load, and each of those checks runs before any part data is written.
        /// </summary>
        public enum PartLoadingResultType
        {
            Success,
            ClienIsNull,
            PcbServerStartFailed,
            PcbServerIsNull,
            PcbServerIsNotInterface,
            PcbBoardLoadingFailed
        }

        /// <summary>
        /// Refreshes boardData in place from its board file, whose path is resolved from the part's
        /// DocumentPath relative to the view's document. Unlike LoadPCB it does not set title,
        /// designator or unique ID, shows no progress indicator, and passes the part's existing
        /// STEP model IDs to CollectComponents.
        /// </summary>
        public static PartLoadingResultType UpdatePCB(DocumentViewInstance docViewInstance, IClient client, PartDesignData boardData)
        {
            // A part that is not a PCB board is rejected with PcbBoardLoadingFailed even before
            // the client is checked, so a STEP model part never reaches the server.
            if (boardData.GetPartType() != TMBAPartType.mpPCBBoard)
            {
                return PartLoadingResultType.PcbBoardLoadingFailed;
            }

            if (client == null)
            {
                return PartLoadingResultType.ClienIsNull;
            }

            if (!client.StartServer("PCB"))
            {
                return PartLoadingResultType.PcbServerStartFailed;
            }

            var serverModule = client.GetServerModuleByName("PCB");
            if (serverModule == null)
            {
                return PartLoadingResultType.PcbServerIsNull;
            }

            var pcbServerInterface = serverModule as IPCB_ServerInterface;
            if (pcbServerInterface == null)
            {
                return PartLoadingResultType.PcbServerIsNotInterface;
            }

            // GetBoardByName returns null when the resolved file does not exist, and that case is
            // reported as PcbBoardLoadingFailed just below.
            var board = GetBoardByName(docViewInstance.Document.GetAbsolutePath(boardData.DocumentPath));

            if (board == null)
            {
                return PartLoadingResultType.PcbBoardLoadingFailed;
            }

            // Set only when empty, so a project file name already stored on the part is kept.
            if (string.IsNullOrEmpty(boardData.SourceProjectFileName))
            {
                boardData.SourceProjectFileName = SdkHelper.GetProjectFileNameFromDocumentPath(docViewInstance.Document.GetAbsolutePath(boardData.DocumentPath));
            }

            // The same offset is passed to every collector below and is saved on the part as
            // PCBInitialOffset.
            BoardPoint boardOffset = board.BoardCoordinateTranslation();

            var pcbGeometryMaker = pcbServerInterface.PCBGeometryMaker();
            // The geometry maker receives the board's physical layer map here, before
            // Collect2DGeometry uses it.
            pcbGeometryMaker.SetState_LayerMap(pcbServerInterface.CreatePhysicalLayerMap(board));

            var boardNets = new BoardNetsCollection(board);
            var allPrimitives = board.GetBoardPrimitives();
            var sortedList = BoardUtils.CreateSortedPrimitivesDictionary();

            var allComponents = new List<IPCB_Primitive>();
            // SortComponents splits all board primitives into the dictionary by object type. The
            // region bucket feeds the cutouts, and the whole dictionary feeds holes and 2D
            // geometry.
            BoardUtils.SortComponents(sortedList, allComponents, allPrimitives);

            // Cutouts are computed from region objects here but are applied to the part only at
            // the end, after masks have been collected from them.
            var boardCutouts = sortedList[TObjectId.eRegionObject].GetBoardCutouts(boardOffset);

            boardData.Unit = board.GetState_DisplayUnit();
            boardData.DesignFileName = Path.GetFileName(board.GetState_FileName());
            boardData.WorkingDirectory = BoardUtils.GetBoardTemporaryDirectory();
            boardData.PCBInitialOffset = boardOffset;

            boardData.LayerStack = board.CollectLayers();
            boardData.BoardRegions = BoardUtils.CollectBoardRegions(board, boardOffset);
            // Called right after BoardRegions is replaced and before the collectors below that
            // take boardData are run.
            boardData.ResetRegionsHelper();

            boardData.RegionMates = BoardUtils.CollectBoardRegionsMates(boardData);

            float Z_Top, Z_Bottom;
            // The Z extents come back as out parameters and are copied onto the part.
            board.GetState_ZTopBottom(out Z_Top, out Z_Bottom);
            boardData.ZTop = Z_Top;
            boardData.ZBottom = Z_Bottom;

            boardData.Holes = BoardUtils.CollectHoles(sortedList, board, boardNets, boardData, boardOffset);
            BoardUtils.Collect2DGeometry(sortedList, board, pcbGeometryMaker, boardData, boardNets, boardOffset);

            // The keys of the part's current STEPData are copied into a set for CollectComponents;
            // LoadPCB passes an empty set here instead.
            var files = new HashSet<uint>(boardData.STEPData.Keys.ToArray());

            // Whether free 3D bodies are imported follows the global PCB import option of the
            // view's server module.
            bool import3D = docViewInstance.ServerModule.GetState_GlobalGeneralConfiguration().GetState_PCBImportOptions()
                    .GetState_ImportFree3DBodies();

            boardData.Components = BoardUtils.CollectComponents(board, boardData, boardOffset, files, import3D);

            // Masks are collected before the same cutouts are added to the part.
            boardData.CollectMasks(boardCutouts);

            boardData.AddBoardCutouts(boardCutouts);
            // Nets are taken last, after holes and 2D geometry have been collected with the same
            // BoardNetsCollection.
            boardData.Nets = boardNets.GetAsList();

            return PartLoadingResultType.Success;
        }

        /// <summary>
        /// Creates a new board part from data-model fields. The board file name is used as given to
        /// open the board, and it is stored on the part as a path relative to the view's document.
        /// The progress indicator begun in the try is ended in finally even if a collector throws.
        /// </summary>
        public static PartLoadingResultType LoadPCB(DocumentViewInstance docViewInstance, IClient client, 
                                                    string dataModelUniqueId, string dataModelDesignator, string dataModelTitle, string dataModelBoardFileName, string dataModelSourceProjectFileName, 
                                                    int internalUID,
                                                    out PartDesignData boardData)
        {
            boardData = null;
            if (client == null)
            {
                return PartLoadingResultType.ClienIsNull;
            }

            if (!client.StartServer("PCB"))
            {
                return PartLoadingResultType.PcbServerStartFailed;
            }

            var serverModule = client.GetServerModuleByName("PCB");
            if (serverModule == null)
            {
                return PartLoadingResultType.PcbServerIsNull;
            }

            var pcbServerInterface = serverModule as IPCB_ServerInterface;
            if (pcbServerInterface == null)
            {
                return PartLoadingResultType.PcbServerIsNotInterface;
            }

            var board = GetBoardByName(dataModelBoardFileName);

            if (board == null)
            {
                return PartLoadingResultType.PcbBoardLoadingFailed;
            }

            try
            {
                DXP.Utils.PercentBeginUndeterminedOperation("Collecting geometrical data...");
                BoardPoint boardOffset = board.BoardCoordinateTranslation();
                
                var pcbGeometryMaker = pcbServerInterface.PCBGeometryMaker();
                pcbGeometryMaker.SetState_LayerMap(pcbServerInterface.CreatePhysicalLayerMap(board));

                var boardNets = new BoardNetsCollection(board);
                var allPrimitives = board.GetBoardPrimitives();
                var sortedList = BoardUtils.CreateSortedPrimitivesDictionary();

                var allComponents = new List<IPCB_Primitive>();
                BoardUtils.SortComponents(sortedList, allComponents, allPrimitives);

				// The part is created only after the server and board checks pass, so callers see
				// a null boardData alongside every failure result.
				boardData = new PartDesignData(internalUID);

				boardData.PartType = TMBAPartType.mpPCBBoard;

                // The unique ID set here later names the part's folder in saved archives, through
                // PartSerializer.GetPartUniqueID.
                boardData.GetECOProperties().SetSourceUniqueID(dataModelUniqueId);
                boardData.GetECOProperties().SetDesignator(dataModelDesignator);

                boardData.SetTitle(dataModelTitle);
                boardData.SetDocumentPath(docViewInstance.Document.GetRelativePath(dataModelBoardFileName));

                boardData.SourceProjectFileName = dataModelSourceProjectFileName;

                boardData.PCBDesignator = dataModelDesignator;
                boardData.PCBTitle = dataModelTitle;

                boardData.PCBInitialOffset = boardOffset;
                // Empty parent unique ID, the same value LoadStep uses.
                boardData.ParentMBAUniqueID = "";

                var boardCutouts = sortedList[TObjectId.eRegionObject].GetBoardCutouts(boardOffset);
                
                boardData.Unit = board.GetState_DisplayUnit();
                boardData.DesignFileName = Path.GetFileName(board.GetState_FileName());
                boardData.WorkingDirectory = BoardUtils.GetBoardTemporaryDirectory();
                
                boardData.LayerStack = board.CollectLayers();
                boardData.BoardRegions = BoardUtils.CollectBoardRegions(board, boardOffset);
                boardData.ResetRegionsHelper();
                
                boardData.RegionMates = BoardUtils.CollectBoardRegionsMates(boardData);
                
                float Z_Top, Z_Bottom;
                board.GetState_ZTopBottom(out Z_Top, out Z_Bottom);
                boardData.ZTop = Z_Top;
                boardData.ZBottom = Z_Bottom;

                boardData.Holes = BoardUtils.CollectHoles(sortedList, board, boardNets, boardData, boardOffset);
                BoardUtils.Collect2DGeometry(sortedList, board, pcbGeometryMaker, boardData, boardNets, boardOffset);
                
                // A new part has no STEP models yet, so an empty set goes where UpdatePCB passes
                // its existing model IDs.
                var files = new HashSet<uint>();
                bool import3D = docViewInstance.ServerModule.GetState_GlobalGeneralConfiguration().GetState_PCBImportOptions().GetState_ImportFree3DBodies();

                boardData.Components = BoardUtils.CollectComponents(board, boardData, boardOffset, files, import3D);

				boardData.CollectMasks(boardCutouts);

				boardData.AddBoardCutouts(boardCutouts);
				boardData.Nets = boardNets.GetAsList();
			}
			finally
			{
                // Runs whether collection finished or threw, so the undetermined progress started
                // above is always closed.
                DXP.Utils.PercentEndUndeterminedOperation();
            }

            return PartLoadingResultType.Success;
        }

        /// <summary>
        /// Builds a part around one STEP file without the PCB server. The part has no layers,
        /// holes, nets or mates, one default region, and one SMD component in region 0 that holds a
        /// single generic body with ModelID 1 and an identity transform. File.ReadAllBytes throws
        /// if the file cannot be read; otherwise the method returns Success.
        /// </summary>
        public static PartLoadingResultType LoadStep(string fileName,
                                                     int internalUID,
                                                     out PartDesignData stepData)
        {
            stepData = new PartDesignData(internalUID);

            stepData.PartType = TMBAPartType.mpstepModel;

            // A fresh GUID becomes the unique ID, so loading the same file twice gives two parts
            // with separate archive folders.
            stepData.GetECOProperties().SetSourceUniqueID(Guid.NewGuid().ToString());
            stepData.GetECOProperties().SetDesignator("");
            stepData.SetTitle("");

            stepData.SetDocumentPath(fileName);
            stepData.ParentMBAUniqueID = "";

            stepData.Unit = TUnit.eImperial;
            stepData.DesignFileName = Path.GetFileName(fileName);
            stepData.WorkingDirectory = BoardUtils.GetBoardTemporaryDirectory();
            stepData.LayerStack = new Dictionary<int, BoardLayer>();
            stepData.BoardRegions = new List<BoardRegion>();
            // The component below is set to region 0, and this list holds exactly one default
            // region.
            stepData.BoardRegions.Add(new BoardRegion());

            stepData.ResetRegionsHelper();
            stepData.RegionMates = new List<BoardRegionsMate>();

            stepData.Holes = new List<BoardHole>();
            stepData.Geometry2D = new Geometry2DAccumulator();
            stepData.Nets = new List<BoardNet>();

            stepData.Components = new List<MBoardComponent>();
            MBoardComponent stepComponent = new MBoardComponent(1);
            stepData.Components.Add(stepComponent);

            stepComponent.SetRegion(0);
            stepComponent.TreeNodeName = stepData.DesignFileName;
            stepComponent.ComponentPlacementType = TComponentPlacementType.eComponentPlaceSMD;

            MBoardComponentBodyGeneric stepModel = new MBoardComponentBodyGeneric();
            stepComponent.Generics.Add(stepModel);

            stepModel.ModelID = 1;
            stepModel.Transform = SharpDX.Matrix.Identity;
            // ModelID 1 ties the generic body to its bytes here; PartSerializer later writes this
            // STEPData key as STEP/1.stp.
            stepData.STEPData.Add(stepModel.ModelID, File.ReadAllBytes(fileName));

            return PartLoadingResultType.Success;
        }
        /// <summary>
        /// Returns null when no file exists at name. Otherwise it opens the document in the global
        /// client's "PCB" server with the flag false and looks the board up by the same path. It
        /// does not start the server or check the module itself, so the load methods call it only
        /// after their own checks.
        /// </summary>
        public static IPCB_Board GetBoardByName(string name)
        {
            if (!File.Exists(name))
            {
                return null;
            }

            var client = DXP.GlobalVars.Client;
            var pcbServerModule = client.GetServerModuleByName("PCB");
            var pcbServaerInterface = pcbServerModule as IPCB_ServerInterface;

            var fullPath = name;
            client.OpenDocumentShowOrHide("PCB", fullPath, false);
            var board = pcbServaerInterface.GetPCBBoardByPath(fullPath);

            return board;
        }
    }
}
