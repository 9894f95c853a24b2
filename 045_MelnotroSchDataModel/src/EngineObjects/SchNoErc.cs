/*
 * Wraps a SchDataNoERC, which holds an active flag, a symbol, an orientation, a suppress-all flag,
 * a set of error kinds and an array of connection pairs to suppress. Parameter import, the plain
 * setters and the string setters all write straight into the data object. The public getters for
 * error kinds and connection pairs return a full set instead when suppress-all is on, without
 * touching the stored values. The bounding box depends on symbol shape and orientation. Rotate and
 * mirror update the stored orientation after the base transform, and the popup string summarizes
 * what is suppressed.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using Melnotro.Sch.DataModel.Utils;
using Basic;
using DXP.Workspace.Helper;
using rt_basic;
using RT_SchDataModel;
using Rt_Schematic;
using RT_Workspace;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    using BasicTypes = Melnotro.Sch.Base.Utils.BasicTypes;

    public class SchNoErc : SchGraphicalObject, ISch_NoERC, INoERC
    {
        private SchDataNoERC DataObject { get; }

        protected SchNoErc(SchDataNoERC dataObject) : base(dataObject)
        {
            // When null is passed, the base class's DataObject is cast instead and stays null if
            // it is not a SchDataNoERC.
            DataObject = dataObject ?? base.DataObject as SchDataNoERC;
        }

        /// <summary>
        /// Init runs after construction, so it sees DataObject already assigned.
        /// </summary>
        public static SchNoErc Create(SchDataNoERC dataObject)
        {
            var noErc = new SchNoErc(dataObject);
            noErc.Init();
            return noErc;
        }

        protected override void Init()
        {
            base.Init();

            // for newly created objects set as a generic graphic object's default state
            SetState_Default(SchDataPreferences.Instance.GetDefaultUnitSystem(), true, CreatedByDataObject);
        }

        protected override bool SetFromParameters(Dictionary<string, string> parameters)
        {
            // Each Process call below runs regardless of earlier results, and status becomes true
            // if the base or any key was handled.
            var status = base.SetFromParameters(parameters);
            // Orientation is read as an integer and cast to TRotationBy90.
            status |= ParameterUtils.Process<int>(
                parameters,
                "Orientation",
                v => DataObject.SetOrientation((TRotationBy90)v));

            status |= ParameterUtils.Process(
                parameters,
                "Symbol",
                v => DataObject.SetSymbol(v.GetNoErcSymbolFromString()));

            // Any value other than "false" in any case, including an empty string, turns the flag
            // on. For example, "False" gives false and "0" gives true.
            status |= ParameterUtils.Process(
                parameters,
                "IsActive",
                v => DataObject.SetIsActive(!"false".Equals(v, StringComparison.OrdinalIgnoreCase)));

            status |= ParameterUtils.Process(
                parameters,
                "SuppressAll",
                v => DataObject.SetSuppressAll(!"false".Equals(v, StringComparison.OrdinalIgnoreCase)));

            status |= ParameterUtils.Process(
                parameters,
                "ErrorKindSetToSuppress",
                v =>
                {
                    // Using internal global method to convert string to TErrorKindSet
                    var asErrorKindSetToSuppress = BasicTypes.GetErrorKindSetFromString(v);
                    DataObject.SetErrorKindSetToSuppress(ref asErrorKindSetToSuppress);
                });
            
            status |= ParameterUtils.Process(
                parameters,
                "ConnectionPairsToSuppress",
                v =>
                {
                    DataObject.GetConnectionPairsToSuppress().ImportFromString(v);
                });

            // Used to read the 'Repeat' parameter, it's ignored since there is no way for us to know which of the repeated attributes we are currently processing.
            if (ParameterUtils.Process(parameters, "Repeat"))
            {
                // If a Repeat key is present the whole call reports false, even when other keys
                // were applied above.
                status = false;
            }

            return status;
        }

        /// <summary>
        /// The count is the number of values the set reports.
        /// </summary>
        private int CountErrorKindSet(TErrorKindSet e)
        {
            return e.GetValues().Length;
        }

        /// <summary>
        /// Reads the stored set, not the suppress-all view, and returns null when it is empty.
        /// </summary>
        private TErrorKind? GetErrorKindFirstInSet()
        {
            var errorKindsInSet = DataObject.GetErrorKindSetToSuppress().GetValues();
            if (errorKindsInSet.Length > 0)
                return errorKindsInSet[0];

            return null;
        }

        /// <summary>
        /// Walks codes i and j with j starting at i, so each unordered pair, self-pairs included,
        /// is checked once, in enum index order. It returns the first pair marked in the stored
        /// array.
        /// </summary>
        private void GetConnectionPairFirstInArray(out TConnectionCode code1, out TConnectionCode code2)
        {
            var connectionCodes = Enum.GetValues(typeof(TConnectionCode));
            var connectionPairs = DataObject.GetConnectionPairsToSuppress();
            for (var i = 0; i < connectionCodes.Length; ++i)
            {
                for (var j = i; j < connectionCodes.Length; ++j)
                {
                    if (connectionPairs.GetValue((TConnectionCode)i, (TConnectionCode)j))
                    {
                        code1 = (TConnectionCode)i;
                        code2 = (TConnectionCode)j;
                        return;
                    }
                }
            }

            // When no pair is marked, both outputs are eInvalidCode.
            code1 = TConnectionCode.eInvalidCode;
            code2 = TConnectionCode.eInvalidCode;
        }

        public void SetConnectionPairsToSuppress(ISchDataConnectionPairArray value)
        {
            DataObject.GetConnectionPairsToSuppress().Assign(value);
        }

        public void SetErrorKindSetToSuppress(ref TErrorKindSet errorKindSet)
        {
            DataObject.SetErrorKindSetToSuppress(ref errorKindSet);
        }

        public void SetIsActive(bool isActive)
        {
            DataObject.SetIsActive(isActive);
        }

        public void SetOrientation(TRotationBy90 rotationBy90)
        {
            DataObject.SetOrientation(rotationBy90);
        }

        public void SetStrConnectionPairsToSuppress(string strConnectionPairsToSuppress)
        {
            DataObject.GetConnectionPairsToSuppress().ImportFromString(strConnectionPairsToSuppress);
        }

        /// <summary>
        /// Converts the string to a set and stores it through SetErrorKindSetToSuppress.
        /// </summary>
        public void SetStrErrorKindSetToSuppress(string strErrorKindSet)
        {
            // Using internal global function to convert string to TErrorKindSet
            var asErrorKindSetToSuppress = BasicTypes.GetErrorKindSetFromString(strErrorKindSet);
            SetErrorKindSetToSuppress(ref asErrorKindSetToSuppress);
        }

        public void SetSuppressAll(bool suppressAll)
        {
            DataObject.SetSuppressAll(suppressAll);
        }

        public void SetSymbol(TNoERCSymbol symbol)
        {
            DataObject.SetSymbol(symbol);
        }
        
        /// <summary>
        /// With suppress-all on, returns a new array from CreateNew with every pair set, so the
        /// stored array is left unchanged. Otherwise returns what the data object holds.
        /// </summary>
        public ISchDataConnectionPairArray GetConnectionPairsToSuppress()
        {
            var connectionPairsToSuppress = DataObject.GetConnectionPairsToSuppress();
            if (DataObject.GetSuppressAll())
            {
                connectionPairsToSuppress = connectionPairsToSuppress.CreateNew();
                connectionPairsToSuppress.SetValueToAll(true);
            }
            return connectionPairsToSuppress;
        }

        /// <summary>
        /// With suppress-all on, this yields every suppressable kind in place of the stored set.
        /// </summary>
        public TErrorKindSet GetErrorKindSetToSuppress()
        {
            if (DataObject.GetSuppressAll())
            {
                return GetSuppressableErrors();
            }
            else
            {
                return DataObject.GetErrorKindSetToSuppress();
            }
        }

        public bool GetIsActive()
        {
            return DataObject.GetIsActive();
        }

        public TRotationBy90 GetOrientation()
        {
            return DataObject.GetOrientation();
        }

        /// <summary>
        /// Uses the suppress-all-aware getter, so the string shows the effective pairs.
        /// </summary>
        public string GetStrConnectionPairsToSuppress()
        {
            return GetConnectionPairsToSuppress().ExportToString();
        }

        /// <summary>
        /// Also uses the effective set, so suppress-all exports the full suppressable list.
        /// </summary>
        public string GetStrErrorKindSetToSuppress()
        {
            return BasicTypes.GetStringFromErrorKindSet(GetErrorKindSetToSuppress());
        }

        public string GetStrSuppressableErrors()
        {
            return BasicTypes.GetStringFromErrorKindSet(GetSuppressableErrors());
        }

        public bool GetSuppressAll()
        {
            return DataObject.GetSuppressAll();
        }

        /// <summary>
        /// Suppressable kinds are the can-suppress constant set with the removed set subtracted.
        /// </summary>
        public TErrorKindSet GetSuppressableErrors()
        {
            var allErrorKindSet = new TErrorKindSet(RT_Workspace.Consts.cErrorKindSetCanSuppress);
            var removedErrorKindSet = new TErrorKindSet(RT_Workspace.Consts.cErrorKindSetRemoved);
            var errorkindSet = ErrorKindSetUtils.Subtract(allErrorKindSet, removedErrorKindSet);
            return errorkindSet;
        }

        public TNoERCSymbol GetSymbol()
        {
            return DataObject.GetSymbol();
        }

        /// <summary>
        /// Parses errorKind into a set, subtracts it from the stored set rather than the
        /// suppress-all view, and stores the result.
        /// </summary>
        public void RemoveErrorKindSetToSuppress(string errorKind)
        {
            var currentErrorKindSet = DataObject.GetErrorKindSetToSuppress();
            var errorKindToRemove = BasicTypes.GetErrorKindSetFromString(errorKind);
            var newErrorKindSet = ErrorKindSetUtils.Subtract(currentErrorKindSet, errorKindToRemove);
            DataObject.SetErrorKindSetToSuppress(ref newErrorKindSet);
        }

        /// <summary>
        /// Unmarks the given pair by importing it with the value false into the stored array.
        /// </summary>
        public void RemoveConnectionPairSetToSuppress(string connPair)
        {
            var currentConnPairSet = DataObject.GetConnectionPairsToSuppress();
            currentConnPairSet.ImportValueFromString(connPair, false);
        }

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.eNotErc;
        }

        public override string GetState_IdentifierString()
        {
            return string.Empty;
        }

        /// <summary>
        /// Looks up a half-length for the symbol and builds an unrotated box around the hotspot.
        /// The two offset arguments are 0 and 0 for cross, square and circle, the half-length twice
        /// for triangle, and the half-length and 0 for crossed square. The box is then rotated
        /// about the hotspot by the stored orientation. Any other symbol leaves the default
        /// rectangle, which is still passed through the rotation.
        /// </summary>
        public override TCoordRect GetState_OwnBoundingRectangle()
        {
            TCoordRect boundingRect = new TCoordRect();
            var hotspot = GetState_Location();
            var halfLength = Rt_Schematic.Consts.cNoERCSymbolHalfLengths[DataObject.GetSymbol()];
            switch (DataObject.GetSymbol())
            {
                case TNoERCSymbol.eCross:
                case TNoERCSymbol.eSquare:
                case TNoERCSymbol.eCircle:
                    boundingRect = GeometryUtils.RectNoRotationFromHalfLengthAndOffset(hotspot, halfLength, 0, 0);
                    break;
                case TNoERCSymbol.eTriangle:
                    boundingRect = GeometryUtils.RectNoRotationFromHalfLengthAndOffset(hotspot, halfLength, halfLength, halfLength);
                    break;
                case TNoERCSymbol.eCrossedSquare:
                    boundingRect = GeometryUtils.RectNoRotationFromHalfLengthAndOffset(hotspot, halfLength, halfLength, 0);
                    break;
                default:
                    break;
            }

            return GeometryUtils.RectRotatedFromRectAroundHotspot(hotspot, boundingRect, DataObject.GetOrientation());
        }

        /// <summary>
        /// Adds a line after the base popup text. With suppress-all on, it says all types are
        /// suppressed. Otherwise it names the first error kind, or the first connection pair if
        /// there are no kinds, and counts the rest. For example, 3 kinds and 2 pairs give
        /// "Suppressing "&lt;first&gt;", 2 more violation types and 2 more connection pairs", while
        /// 1 kind and no pairs give the first kind alone.
        /// </summary>
        public override string GetState_PopupString()
        {
            string popupString = base.GetState_PopupString();
            var suppressedString = string.Empty;
            if (DataObject.GetSuppressAll())
            {
                suppressedString = "Suppressing all violation types";
            }
            else
            {
                var errorKindsSuppressed = CountErrorKindSet(DataObject.GetErrorKindSetToSuppress());
                var connectionPairsSuppressed = DataObject.GetConnectionPairsToSuppress().ConnectedCount();
                if (errorKindsSuppressed > 0)
                {
                    var errorKindFirstInSet = GetErrorKindFirstInSet();
                    if (errorKindFirstInSet != null)
                    {
                        suppressedString = "Suppressing \"" + RT_Workspace.Consts.cErrorKindStrings[errorKindFirstInSet.Value] + "\"";
                        // The named kind is taken off the count, so the "more" figure covers only
                        // the unnamed ones.
                        errorKindsSuppressed--;
                    }
                }
                else if (connectionPairsSuppressed > 0)
                {
                    TConnectionCode code1, code2;
                    GetConnectionPairFirstInArray(out code1, out code2);
                    suppressedString = "Suppressing \"" + RT_Workspace.Consts.cConnectionCodeStrings[code1] + " to " + RT_Workspace.Consts.cConnectionCodeStrings[code2] + "\"";
                    // The named pair is taken off the count, so the "more" figure covers only the
                    // unnamed ones.
                    connectionPairsSuppressed--;
                }
                else
                {
                    suppressedString = "Suppressing no violation types and no connection pairs";
                }

                var errorKindsSuppressedString = string.Format("{0} more violation {1}", errorKindsSuppressed,
                    errorKindsSuppressed == 1 ? "type" : "types");
                var connectionPairsSuppressedString = string.Format("{0} more connection {1}", connectionPairsSuppressed,
                    connectionPairsSuppressed == 1 ? "pair" : "pairs");

                // Clauses are added only for non-zero counts, joined with a comma and "and" when
                // both remain.
                if (errorKindsSuppressed > 0)
                {
                    if (connectionPairsSuppressed > 0)
                    {
                        suppressedString += ", " + errorKindsSuppressedString + " and " + connectionPairsSuppressedString;
                    }
                    else
                    {
                        suppressedString += " and " + errorKindsSuppressedString;
                    }
                }
                else if (connectionPairsSuppressed > 0)
                {
                    suppressedString += " and " + connectionPairsSuppressedString;
                }
            }

            return popupString + Environment.NewLine + suppressedString;
        }

        public override bool Import_FromUser()
        {
            return SchDataModel.Instance.Helper.NoERC_Import_FromUser(this);
        }

        /// <summary>
        /// After the base mirror, only orientations eRotate0 and eRotate180 are swapped; any other
        /// orientation is left as it is.
        /// </summary>
        public override void Mirror(TLocation axisLocation)
        {
            base.Mirror(axisLocation);
            switch (DataObject.GetOrientation())
            {
                case TRotationBy90.eRotate0:
                    DataObject.SetOrientation(TRotationBy90.eRotate180);
                    break;
                case TRotationBy90.eRotate180:
                    DataObject.SetOrientation(TRotationBy90.eRotate0);
                    break;
            }
        }

        public override void RotateBy90(TLocation centerLocation, TRotationBy90 rotateBy)
        {
            base.RotateBy90(centerLocation, rotateBy);
            var maximumRotation = Enum.GetValues(typeof(TRotationBy90)).Length - 1;
            // Adds the two orientations' integer values modulo the number of TRotationBy90 values.
            // For example, with four values, a stored 3 rotated by 2 gives (3+2) % 4 = 1.
            DataObject.SetOrientation((TRotationBy90)(((int)DataObject.GetOrientation() + (int)rotateBy) % (maximumRotation + 1)));
        }

        /// <summary>
        /// After the base copy, the destination's stored error-kind set is overwritten with this
        /// object's effective set, so with suppress-all on the copy stores the full suppressable
        /// set.
        /// </summary>
        protected override void CopyFieldsTo(SchBasicContainer container)
        {
            base.CopyFieldsTo(container);

            var destination = container as SchNoErc;

            if (destination != null)
            {
                var errorKindSet = GetErrorKindSetToSuppress();
                destination.DataObject.SetErrorKindSetToSuppress(ref errorKindSet);
            }
        }
    }
}
