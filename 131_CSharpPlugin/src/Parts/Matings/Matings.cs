using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CSharpPlugin.Operations;
using CSharpPlugin.Utils;
using CSharpPlugin.ViewerCallback;
using Newtonsoft.Json;
using RT_MBA.Types;

namespace CSharpPlugin.Parts.Matings
{
    /// <summary>
    /// Offsets and rotation of a mate, as the viewer reports and takes them.
    /// </summary>
    public class MatingSettings
    {
        public double XOffset { get; set; }
        public double YOffset { get; set; }
        public double ZOffset { get; set; }
        public double Rotation { get; set; }

        public MatingSettings()
        {
        }

        public MatingSettings(ImportedMatingSettings imported)
        {
            XOffset = imported.XOffset;
            YOffset = imported.YOffset;
            ZOffset = imported.ZOffset;
            Rotation = imported.Rotation;
        }

        public MatingSettings(MatingSettings copyFrom)
        {
            XOffset = copyFrom.XOffset;
            YOffset = copyFrom.YOffset;
            ZOffset = copyFrom.ZOffset;
            Rotation = copyFrom.Rotation;
        }

        public void ApplyZOffset(float value)
        {
            ZOffset = value;
        }

        public bool IsEquals(MatingSettings other)
        {
            return other != null && XOffset == other.XOffset && YOffset == other.YOffset && ZOffset == other.ZOffset && Rotation == other.Rotation;
        }

        /// <summary>
        /// "x,y,z,rotation"; a flagged value is the one being changed and the only one sent, the
        /// others are sent empty (nothing flagged sends all four).
        /// </summary>
        public string AsString(bool xyOffset, bool rotation, bool zOffset)
        {
            var all = !xyOffset && !rotation && !zOffset;
            Func<bool, double, string> field = (send, value) => send || all ? value.ToString(CultureInfo.InvariantCulture) : string.Empty;
            return field(xyOffset, XOffset) + "," + field(xyOffset, YOffset) + "," + field(zOffset, ZOffset) + "," + field(rotation, Rotation);
        }
    }

    /// <summary>
    /// A mate between two faces: of two boards in the assembly, or of two components while a board
    /// is edited (temporary).
    /// </summary>
    public class MatingPair
    {
        public const string TemporaryMateCaption = " (temporary)";

        public enum MateType : int
        {
            Full = 0,
            Plane = 1,
            Axis = 2
        }

        public enum MateOrientation : int
        {
            Opposited = 0,
            Same = 1
        }

        public enum MateEnvironment : int
        {
            Assembly = 0,
            Components = 1,
            Board = 2
        }

        [JsonIgnore]
        public DocumentViewInstance DocumentViewInstance { get; set; }

        public int MateID { get; set; }
        public MatingItem ItemA { get; set; }
        public MatingItem ItemB { get; set; }
        public MateType Type { get; set; }
        public MateOrientation Orientation { get; set; }
        public MateEnvironment Environment { get; set; }
        public MatingSettings Settings { get; set; } = new MatingSettings();
        public string ParentMBAUniqueID { get; set; }

        public MatingPair()
        {
        }

        public MatingPair(DocumentViewInstance documentViewInstance, ImportedMatingResultPair imported)
        {
            DocumentViewInstance = documentViewInstance;
            MateID = imported.MateID;
            Settings = new MatingSettings(imported.Settings);
            ItemA = new MatingItem(imported.ItemA);
            ItemB = new MatingItem(imported.ItemB);
            Environment = imported.Environment;
            Type = imported.Type;
            Orientation = imported.Orientation;
        }

        public MatingPair(MatingPair copyFrom)
        {
            DocumentViewInstance = copyFrom.DocumentViewInstance;
            MateID = copyFrom.MateID;
            ItemA = new MatingItem(copyFrom.ItemA);
            ItemB = new MatingItem(copyFrom.ItemB);
            Type = copyFrom.Type;
            Orientation = copyFrom.Orientation;
            Environment = copyFrom.Environment;
            Settings = new MatingSettings(copyFrom.Settings);
            ParentMBAUniqueID = copyFrom.ParentMBAUniqueID;
        }

        public bool IsEquals(MatingPair other)
        {
            return other != null && MateID == other.MateID && ItemA.IsEquals(other.ItemA) && ItemB.IsEquals(other.ItemB)
                && Type == other.Type && Orientation == other.Orientation && Environment == other.Environment && Settings.IsEquals(other.Settings);
        }

        /// <summary>
        /// The viewer's mate record: "id,type,orientation,environment,itemA(4),itemB(4),x,y,z,rotation".
        /// </summary>
        public string ToStr()
        {
            return MateID + "," + (int)Type + "," + (int)Orientation + "," + (int)Environment + "," + ItemA.ToStr() + "," + ItemB.ToStr() + "," + Settings.AsString(false, false, false);
        }

        /// <summary>
        /// "Board A - Board B (Auto)"; component mates are marked temporary.
        /// </summary>
        public string GetTreeViewCaption()
        {
            var caption = PartCaption(ItemA) + " - " + PartCaption(ItemB) + " (" + Type.ToFriendlyString() + ")";
            return Environment == MateEnvironment.Components ? caption + TemporaryMateCaption : caption;
        }

        private string PartCaption(MatingItem item)
        {
            var part = DocumentViewInstance?.Document.FindPart(item.SuperassemblyUID);
            return part == null ? item.SuperassemblyUID.ToString(CultureInfo.InvariantCulture) : (part.Title ?? part.DesignFileName);
        }

        /// <summary>
        /// Applies the new type in the viewer, then records the undo step with the placements
        /// before and after (as the mate panel does).
        /// </summary>
        public void SwitchType(TMBAMateType type)
        {
            var newType = DocumentExtensions.ToMateType(type);
            if (newType == Type)
                return;
            var oldType = Type;
            var placementsBefore = PlacementsBefore();
            var cameraState = DocumentViewInstance.CurrentCameraState;
            DocumentViewInstance.ProcessCommand(new Command(Command.CommandType.Command_Mating_ApplyConstraintType, MateID, (int)newType, null, null, null));
            Type = newType;
            DocumentViewInstance.OperationsStack.Push(new OperationTuneMateApplyType(DocumentViewInstance.OperationsStack, cameraState, MateID, newType, oldType, placementsBefore));
        }

        public void SwitchOrientation(TMBAMateOrientation orientation)
        {
            var newOrientation = DocumentExtensions.ToMateOrientation(orientation);
            if (newOrientation == Orientation)
                return;
            var oldOrientation = Orientation;
            var placementsBefore = PlacementsBefore();
            var cameraState = DocumentViewInstance.CurrentCameraState;
            DocumentViewInstance.ProcessCommand(new Command(Command.CommandType.Command_Mating_ApplyConstraintDirection, MateID, (int)newOrientation, null, null, null));
            Orientation = newOrientation;
            DocumentViewInstance.OperationsStack.Push(new OperationTuneMateApplyDirection(DocumentViewInstance.OperationsStack, cameraState, MateID, newOrientation, oldOrientation, placementsBefore));
        }

        /// <summary>
        /// Sends the new offsets and rotation to the viewer and records an undo step, as the
        /// distance setter does for the Z offset; keyboard steps of one kind merge into one step.
        /// </summary>
        public void ChangeSettings(double xOffset, double yOffset, double zOffset, double rotation, Operation.AppendingGroup group)
        {
            var before = Settings.AsString(false, false, false);
            var placementsBefore = PlacementsBefore();
            var cameraState = DocumentViewInstance.CurrentCameraState;
            Settings = new MatingSettings { XOffset = xOffset, YOffset = yOffset, ZOffset = zOffset, Rotation = rotation };
            var after = Settings.AsString(false, false, false);
            if (before == after)
                return;
            DocumentViewInstance.ProcessCommand(new Command(Command.CommandType.Command_Mating_ApplyConstraintSettings, MateID, 0, after, null, null));
            DocumentViewInstance.OperationsStack.Push(new OperationTuneMateApplySettings(DocumentViewInstance.OperationsStack, cameraState, MateID, after, before, placementsBefore, group));
        }

        public void AddRotation(double angle)
        {
            ChangeSettings(Settings.XOffset, Settings.YOffset, Settings.ZOffset, Settings.Rotation + angle, Operation.AppendingGroup.RotationByKeyboard);
        }

        public void AddXOffset(double step)
        {
            ChangeSettings(Settings.XOffset + step, Settings.YOffset, Settings.ZOffset, Settings.Rotation, Operation.AppendingGroup.XOffsetByKeyboard);
        }

        public void AddYOffset(double step)
        {
            ChangeSettings(Settings.XOffset, Settings.YOffset + step, Settings.ZOffset, Settings.Rotation, Operation.AppendingGroup.YOffsetByKeyboard);
        }

        public void AddZOffset(double step)
        {
            ChangeSettings(Settings.XOffset, Settings.YOffset, Settings.ZOffset + step, Settings.Rotation, Operation.AppendingGroup.ZOffsetByKeyboard);
        }

        /// <summary>
        /// The keyboard toggle speaks of horizontal and vertical mates: opposite faces are
        /// horizontal, same-side faces vertical.
        /// </summary>
        public TMBAMateOrientation GetMateOrientation()
        {
            return Orientation == MateOrientation.Same ? TMBAMateOrientation.MCMA_Orientation_Vertical : TMBAMateOrientation.MCMA_Orientation_Horizontal;
        }

        public void SetMateOrientation(TMBAMateOrientation orientation)
        {
            var same = orientation == TMBAMateOrientation.MCMA_Orientation_Vertical || orientation == TMBAMateOrientation.moOutsideInside;
            SwitchOrientation(same ? TMBAMateOrientation.moOutsideInside : TMBAMateOrientation.moOutsideOutside);
        }

        private PlacementsHybridCollection PlacementsBefore()
        {
            return new PlacementsHybridCollection(DocumentViewInstance, Environment == MateEnvironment.Components ? ItemB.SuperassemblyUID : -1);
        }
    }

    /// <summary>
    /// The mates of one document, keyed by their viewer ID.
    /// </summary>
    public class MatesCollection
    {
        public List<MatingPair> MatingPairs { get; set; } = new List<MatingPair>();

        public void SetDocumentViewInstance(DocumentViewInstance documentViewInstance)
        {
            foreach (var mate in MatingPairs)
                mate.DocumentViewInstance = documentViewInstance;
        }

        public List<MatingPair> GetMatesList()
        {
            return new List<MatingPair>(MatingPairs);
        }

        public MatingPair GetMate(int mateId)
        {
            return MatingPairs.FirstOrDefault(m => m.MateID == mateId);
        }

        public MatingPair FindMate(int mateId)
        {
            return GetMate(mateId);
        }

        /// <summary>
        /// Mates of the given part whose item on that part is the given component.
        /// </summary>
        public List<MatingPair> FindMates(int partUID, int componentUID)
        {
            return MatingPairs.Where(m => m.ItemA.SuperassemblyUID == partUID && m.ItemA.ComponentUID == componentUID
                                       || m.ItemB.SuperassemblyUID == partUID && m.ItemB.ComponentUID == componentUID).ToList();
        }

        public List<MatingPair> GetMatesListForAssembly(PCBLoad.PartDesignData part)
        {
            return MatingPairs.Where(m => m.ItemA.SuperassemblyUID == part.InternalUID || m.ItemB.SuperassemblyUID == part.InternalUID).ToList();
        }

        public List<MatingPair> GetComponentMates()
        {
            return MatingPairs.Where(m => m.Environment == MatingPair.MateEnvironment.Components).ToList();
        }

        /// <summary>
        /// What is saved with the document: the assembly mates, not the temporary component ones.
        /// </summary>
        public MatesCollection GetAssembliesMatesCollection()
        {
            return new MatesCollection { MatingPairs = MatingPairs.Where(m => m.Environment != MatingPair.MateEnvironment.Components).ToList() };
        }

        public bool RemoveMate(MatingPair mate)
        {
            return MatingPairs.Remove(mate);
        }

        /// <summary>
        /// A mate with a known ID replaces the stored one (same object kept, values copied).
        /// </summary>
        public MatingPair AddMateOrReplace(MatingPair mate, out bool isNew)
        {
            var existing = GetMate(mate.MateID);
            isNew = existing == null;
            if (isNew)
            {
                MatingPairs.Add(mate);
                return mate;
            }
            if (!ReferenceEquals(existing, mate))
            {
                existing.ItemA = mate.ItemA;
                existing.ItemB = mate.ItemB;
                existing.Type = mate.Type;
                existing.Orientation = mate.Orientation;
                existing.Environment = mate.Environment;
                existing.Settings = mate.Settings;
                existing.ParentMBAUniqueID = mate.ParentMBAUniqueID ?? existing.ParentMBAUniqueID;
                existing.DocumentViewInstance = mate.DocumentViewInstance ?? existing.DocumentViewInstance;
            }
            return existing;
        }

        /// <summary>
        /// Loaded mates refer to the parts by the UIDs they had in their file: these are rewritten
        /// to the parts' new UIDs (mates of parts not loaded are dropped from the loaded set), then
        /// added.
        /// </summary>
        public void AddMatesWithCorrection(Dictionary<int, int> partIDsOldToNew, MatesCollection mates)
        {
            foreach (var mate in mates.MatingPairs.ToList())
            {
                if (!partIDsOldToNew.TryGetValue(mate.ItemA.SuperassemblyUID, out var newA) || !partIDsOldToNew.TryGetValue(mate.ItemB.SuperassemblyUID, out var newB))
                {
                    mates.MatingPairs.Remove(mate);
                    continue;
                }
                mate.ItemA.SuperassemblyUID = newA;
                mate.ItemB.SuperassemblyUID = newB;
                bool isNew;
                AddMateOrReplace(mate, out isNew);
            }
        }

        public string ToStr()
        {
            return "|" + string.Join("|", MatingPairs.Select(m => m.ToStr())) + "|";
        }
    }
}
