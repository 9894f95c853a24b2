/*
 * Updates a placed schematic component from a reference component while keeping its own placement.
 * UpdatePartFromReference_Full first records which model is current for each model type and runs
 * the part's pre-process. It then has UpdatePart_GraphicalElements move the part to the origin in
 * an unrotated, unmirrored frame, copy primitives, parameters and implementations from the
 * reference, and put orientation, mirroring and location back. Next it copies a fixed set of
 * data-object fields, optionally rewrites the comment, post-processes and re-applies the saved
 * current-model choices. CreateUpdateParameterOptions caches a native library handle in a static
 * field and asks that library for the options object the update accepts; a null options object
 * switches the update to the smart-update rules.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.Interfaces.Objects;
using Melnotro.Sch.Interfaces.Objects.InDocumentKind;
using Basic;
using DXP;
using RT_SchDataModel;
using RT_Workspace;
using Rt_Schematic;
using SCHInterfaces;
using Melnotro.Sch.Base.Utils;
using System.Linq;
using SchComponent = Melnotro.Sch.DataModel.EngineObjects.SchComponent;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils
{
    public static class ComponentUtils
    {
        /// <summary>
        /// Module handle of the native library. It stays IntPtr.Zero until a load succeeds, so a
        /// failed load is tried again on the next call to CreateUpdateParameterOptions.
        /// </summary>
        private static IntPtr itemManagerLibraryHandle = IntPtr.Zero;

        /// <summary>
        /// Signature of the exported factory: stdcall and Unicode, returning an int and handing
        /// back the options object as a COM interface out parameter. The caller does not look at
        /// the int result.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int CreateUpdateParameterOptionsFunc([MarshalAs(UnmanagedType.Interface)] out IUpdateParameterOptions updateParameterOptions);

        /// <summary>
        /// Returns false without changing anything when either part is null, otherwise true. The
        /// order of steps matters: model choices are captured before the implementations are
        /// replaced and restored only after post-processing, so the current model chosen for each
        /// type can survive the update. updateParameterOptions may be null, in which case parameter
        /// placement and visibility follow the smart-update rule instead.
        /// </summary>
        public static bool UpdatePartFromReference_Full(SchComponent partToChange, SchComponent referencePart,
            IUpdateParameterOptions updateParameterOptions, SchComponent.UpdateComment updateComment)
        {
            if (partToChange == null || referencePart == null)
            {
                return false;
            }

            // Case-insensitive so that model types differing only in letter case share one entry,
            // both when saving and when restoring.
            var modelInfo = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            // Save any model information
            SaveModelInformation(modelInfo, partToChange);

            // Save code to components
            partToChange.UpdatePart_PreProcess();

            // update just the graphical elements (not parameters, as they are handled separately)
            UpdatePart_GraphicalElements(partToChange, referencePart, updateParameterOptions);

            #region UpdatePart_InternalDataOnly
            // Identity and library-link data come from the reference: kind, description, source
            // library and table, the flags choosing between them, design item id, library
            // reference, and the vault, item and revision identifiers of both symbol and
            // component.
            partToChange.DataObject.SetComponentKind(referencePart.DataObject.GetComponentKind());

            partToChange.DataObject.SetComponentDescription(referencePart.DataObject.GetComponentDescription());
            partToChange.DataObject.SetSourceLibraryName(referencePart.DataObject.GetSourceLibraryName());
            partToChange.DataObject.SetDatabaseTableName(referencePart.DataObject.GetDatabaseTableName());
            partToChange.DataObject.SetUseLibraryName(referencePart.DataObject.GetUseLibraryName());
            partToChange.DataObject.SetUseDBTableName(referencePart.DataObject.GetUseDBTableName());
            partToChange.DataObject.SetDesignItemId(referencePart.DataObject.GetDesignItemId());

            // The library reference is set here, before the comment switch below, because
            // CopyLibraryReference reads it back from partToChange.
            partToChange.DataObject.SetLibReference(referencePart.DataObject.GetLibReference());

            partToChange.DataObject.SetSymbolVaultGUID(referencePart.DataObject.GetSymbolVaultGUID());
            partToChange.DataObject.SetSymbolItemGUID(referencePart.DataObject.GetSymbolItemGUID());
            partToChange.DataObject.SetSymbolRevisionGUID(referencePart.DataObject.GetSymbolRevisionGUID());
            partToChange.DataObject.SetOverideColors(referencePart.DataObject.GetOverideColors());
            partToChange.DataObject.SetPinColor(referencePart.DataObject.GetPinColor());
            partToChange.DataObject.SetVaultGUID(referencePart.DataObject.GetVaultGUID());
            partToChange.DataObject.SetItemGUID(referencePart.DataObject.GetItemGUID());
            partToChange.DataObject.SetRevisionGUID(referencePart.DataObject.GetRevisionGUID());
            // Colours come from the reference's component state, while the hidden-pin, lock and
            // pin-move flags are read from the reference's data object.
            partToChange.SetState_Color(referencePart.GetState_Color());
            partToChange.SetState_AreaColor(referencePart.GetState_AreaColor());
            partToChange.SetState_ShowHiddenPins(referencePart.DataObject.GetShowHiddenPins());
            partToChange.SetState_DesignatorLocked(referencePart.DataObject.GetDesignatorLocked());
            partToChange.SetState_PartIdLocked(referencePart.DataObject.GetPartIdLocked());
            partToChange.SetState_PinsMoveable(referencePart.DataObject.GetPinsMoveable());
            #endregion

            // Any other UpdateComment value leaves the comment text as it was after the graphical
            // copy.
            switch (updateComment)
            {
                case SchComponent.UpdateComment.CopyNewComment:
                    partToChange.GetState_Comment().SetState_Text(referencePart.GetState_Comment().GetState_Text());
                    break;
                case SchComponent.UpdateComment.CopyLibraryReference:
                    // This reads the library reference copied above, so the comment text becomes
                    // the reference part's library reference.
                    partToChange.GetState_Comment().SetState_Text(partToChange.DataObject.GetLibReference());
                    break;
            }

            // update component and its contained objects with new information from code window and post process
            partToChange.UpdatePart_PostProcess();

            // restore model info
            RestoreModelInformation(modelInfo, partToChange);

            return true;
        }

        /// <summary>
        /// Clears the dictionary, then records for each model type the name of the first
        /// implementation flagged current. Later current implementations of the same type are
        /// skipped by the ContainsKey check. With the caller's case-insensitive dictionary, current
        /// implementations (SIM, R1) and (sim, R2) yield the single entry SIM→R1.
        /// </summary>
        private static void SaveModelInformation(Dictionary<string, string> modelInfoDict, SchComponent partToChange)
        {
            modelInfoDict.Clear();
            // Find all the implementations for the "source"...
            var partImpls = partToChange.DataObject.GetObjects<IImplementation>(TLookupDepth.RETURN_THIS_OBJECT, TObjectId.eImplementationObject);
            foreach (var implObj in partImpls)
            {
                if (implObj.GetState_IsCurrent() && !modelInfoDict.ContainsKey(implObj.GetState_ModelType()))
                {
                    modelInfoDict.Add(implObj.GetState_ModelType(), implObj.GetState_ModelName());
                }
            }
        }

        /// <summary>
        /// First groups the part's implementations by model type and notes which types already have
        /// a current implementation. A saved type that already has a current implementation is left
        /// as the update set it. For any other saved type, each implementation of that type becomes
        /// current exactly when its name matches the saved name, ignoring case. If the saved model
        /// no longer exists, no implementation of that type ends up current.
        /// </summary>
        private static void RestoreModelInformation(Dictionary<string, string> modelInfoDict, SchComponent partToChange)
        {
            var implementationsByType = new Dictionary<string, List<IImplementation>>(StringComparer.OrdinalIgnoreCase);
            var typesWithCurrentModel = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var impl in partToChange.DataObject.GetObjects<IImplementation>(TLookupDepth.RETURN_THIS_OBJECT, TObjectId.eImplementationObject))
            {
                var modelType = impl.GetState_ModelType();
                if (!implementationsByType.TryGetValue(modelType, out var impls))
                {
                    impls = new List<IImplementation>();
                    implementationsByType.Add(modelType, impls);
                }
                impls.Add(impl);

                if (impl.GetState_IsCurrent())
                {
                    typesWithCurrentModel.Add(modelType);
                }
            }

            foreach (var kv in modelInfoDict)
            {
                var modelType = kv.Key;
                if (typesWithCurrentModel.Contains(modelType))
                {
                    continue;
                }
                if (implementationsByType.TryGetValue(modelType, out var impls))
                {
                    foreach (var impl in impls)
                    {
                        // For example, with saved FOOTPRINT→SOIC8 and implementations SOIC8 and
                        // DIP8 where neither is current, SOIC8 is set current and DIP8 is cleared.
                        impl.SetState_IsCurrent(string.Equals(impl.GetState_ModelName(), kv.Value, StringComparison.OrdinalIgnoreCase));
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the part's graphics with the reference's while keeping its placement. The
        /// comment and designator font and colour are captured first because the copies below
        /// overwrite them. The part is moved to (0,0), unmirrored and then unrotated, so the
        /// reference primitives land in a neutral frame. At the end it is rotated back, mirrored
        /// back and moved to its saved location, which undoes the normalization in reverse order.
        /// </summary>
        private static void UpdatePart_GraphicalElements(SchComponent partToUpdate, SchComponent referencePart,
            IUpdateParameterOptions updateParameterOptions)
        {
            // Preprocess
            var newLocation = partToUpdate.GetState_Location();

            var newOrientation = partToUpdate.GetState_Orientation();
            var newMirrored = partToUpdate.GetState_IsMirrored();
            var oldDesignatorFont = partToUpdate.GetState_Designator().GetState_FontId();
            var oldDesignatorColor = partToUpdate.GetState_Designator().GetState_Color();
            var oldCommentFont = partToUpdate.GetState_Comment().GetState_FontId();
            var oldCommentColor = partToUpdate.GetState_Comment().GetState_Color();

            partToUpdate.SetState_xSizeySize();
            partToUpdate.MoveToXY(0, 0);

            // Mirroring is undone before rotation, the reverse of the re-application at the end
            // (rotate first, then mirror).
            if (partToUpdate.GetState_IsMirrored())
            {
                partToUpdate.MirrorDontMoveAutoposParams(partToUpdate.GetState_Location());
            }
            if (partToUpdate.GetState_Orientation() != TRotationBy90.eRotate0)
            {
                // Turns the part through the remaining quarter turns to a full turn. For example,
                // an orientation with integer value 1 is rotated by 3 more and so ends at
                // eRotate0.
                partToUpdate.RotateBy90DontMoveAutoposParams(partToUpdate.GetState_Location(), (TRotationBy90)(4 - (int)partToUpdate.GetState_Orientation()));
            }

            // original rule set (only applies if neither optional preference has been set)
            var smartUpdateParams = partToUpdate.GetState_SmartUpdateParams() || IsSmartUpdateParams(partToUpdate, referencePart);
            // Smart update applies when the part's own flag is set or when both parts share the
            // same saved vault and item identifiers. The reference's flag is saved here and
            // restored in the finally block, so any change the copy calls make to it is undone
            // even if a copy throws.
            var newRefPartSmartUpdateParams = referencePart.GetState_SmartUpdateParams();
            try
            {
                // Always so that Comment/Designator-only updates still preserve pins
                referencePart.CopyTo_PrimitivesOnly(partToUpdate);
                // always copy the parameter references and properties (i.e. Designator, Comment, etc.)
                // bug#41878: /position new pin lengths /colors
                // [rules:  2. fresh placements retrieved from the library
                //          3. all non-conflicting elements of a design interface part:  pins, lines, but NOT parameter locations for updated parameters that exist in both parts
                //          4. all non-conflicting parameter objects
                //          5. ALL item manager-sourced primitives should follow the i-m property IsSmartUpdateParam property.
                //                  also ALL primitives marked as 'Desired to IM' SHOULD follow this property as well
                //          9. The Design Repeats should follow IM Smart params
                referencePart.CopyTo_ParametersOnlyForLibUpdate(partToUpdate, updateParameterOptions);

                // bug#41083/44728/46933:  @highly unusual - the SchLib should drive the Implementations
                //                                         - all other cases, design records should drive the Implementations
                referencePart.LockImplementationsIfIntegrated();
                // Implementations are copied last, after LockImplementationsIfIntegrated has run
                // on the reference. Which implementation is current is settled afterwards by
                // RestoreModelInformation.
                referencePart.CopyTo_ImplementationsOnly(partToUpdate);
            }
            finally
            {
                referencePart.SetState_SmartUpdateParams(newRefPartSmartUpdateParams);
            }

            // Global settings decide, separately for the comment and the designator, whether the
            // part's previous font and colour are kept. Otherwise the display attributes come from
            // the reference, adjusted by the options or the smart-update rule.
            var settings = IoCProvider.Resolve<IGlobalSettings>();
            if (settings.GetDefaultPrimOverridesLibraryComment())
            {
                partToUpdate.GetState_Comment().SetState_FontId(oldCommentFont);
                partToUpdate.GetState_Comment().SetState_Color(oldCommentColor);
            }
            else
            {
                CopyParamDisplayAttributes(partToUpdate.GetState_Comment(), referencePart.GetState_Comment(), partToUpdate, smartUpdateParams, updateParameterOptions);
            }
            if (settings.GetDefaultPrimOverridesLibraryDesignator())
            {
                partToUpdate.GetState_Designator().SetState_FontId(oldDesignatorFont);
                partToUpdate.GetState_Designator().SetState_Color(oldDesignatorColor);
            }
            else
            {
                CopyParamDisplayAttributes(partToUpdate.GetState_Designator(), referencePart.GetState_Designator(), partToUpdate, smartUpdateParams, updateParameterOptions);
            }

            // Re-apply the old graphics size information to the part.
            if (newOrientation != TRotationBy90.eRotate0)
            {
                // Re-applies the saved orientation. Mirroring follows, reversing the
                // unmirror-then-unrotate order used at the start.
                partToUpdate.RotateBy90DontMoveAutoposParams(partToUpdate.GetState_Location(), newOrientation);
            }
            if (newMirrored)
            {
                partToUpdate.MirrorDontMoveAutoposParams(partToUpdate.GetState_Location());
            }

            // Set the old location back on the part and resize it.
            partToUpdate.MoveToXY(newLocation.X, newLocation.Y);
            partToUpdate.SetState_xSizeySize();

            // Postprocess
            if (updateParameterOptions != null)
            {
                // With explicit options, parameters are reset to their default offsets unless the
                // options preserve locations. Without options, they are reset unless smart update
                // applies.
                if (!updateParameterOptions.GetPreserveParameterLocations())
                {
                    partToUpdate.OffsetParameters_Default();
                }
            }
            else
            {
                if (!smartUpdateParams)
                {
                    partToUpdate.OffsetParameters_Default();
                }
            }
            // Kind is set from the reference's component state after all geometry has been
            // restored.
            partToUpdate.SetState_ComponentKind(referencePart.GetState_ComponentKind());
        }

        /**
          Copy display attributes from refParam to partParam
        */
        private static void CopyParamDisplayAttributes(ISchParameter partParam, ISchParameter refParam, SchComponent part,
            bool smartUpdate, IUpdateParameterOptions updateParameterOptions)
        {
            // Orientation and visibility are captured before the bulk copy overwrites them. With
            // options, visibility is restored if the options preserve it, and preserving locations
            // restores the old orientation. Without options, smart update restores both. In every
            // other case the reference attributes stay as copied.
            var orig_Orientation = partParam.GetState_Orientation();
            var orig_IsHidden = partParam.GetState_IsHidden();

            refParam.CopyTo_DisplayAttributes(partParam);
            if (updateParameterOptions != null)
            {
                if (updateParameterOptions.GetPreserveParameterVisibility())
                {
                    partParam.SetState_IsHidden(orig_IsHidden);
                }

                if (updateParameterOptions.GetPreserveParameterLocations())
                {
                    partParam.SetState_Orientation(orig_Orientation);
                    partParam.UpDateFontFromOrientation(); // Make sure Italics/Bold attributes are correct.
                }
                else
                {
                    // When locations are not preserved, the reference parameter's location is
                    // applied explicitly on top of the display-attribute copy.
                    partParam.SetState_Location(refParam.GetState_Location());
                }

            }
            else if (smartUpdate)
            {
                partParam.SetState_IsHidden(orig_IsHidden);
                partParam.SetState_Orientation(orig_Orientation);
                partParam.UpDateFontFromOrientation(); // Make sure Italics/Bold attributes are correct.
            }
        }

        /// <summary>
        /// True only when the part has non-empty saved vault and item identifiers and both match
        /// the reference's, ignoring case. An empty identifier on the part always yields false,
        /// even if the reference's is empty too.
        /// </summary>
        private static bool IsSmartUpdateParams(SchComponent partToUpdate, SchComponent referencePart)
        {
            return !string.IsNullOrEmpty(partToUpdate.GetState_SaveVaultGUID()) &&
                !string.IsNullOrEmpty(partToUpdate.GetState_SaveItemGUID()) &&
                string.Equals(partToUpdate.GetState_SaveVaultGUID(), referencePart.GetState_SaveVaultGUID(), StringComparison.OrdinalIgnoreCase) &&
                string.Equals(partToUpdate.GetState_SaveItemGUID(), referencePart.GetState_SaveItemGUID(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Loads the native library from the executing assembly's directory on first use and
        /// returns null if that load fails. The exported factory is looked up on every call. If no
        /// delegate comes back, the null-conditional Invoke is skipped and null is returned, just
        /// as when the factory supplies no object.
        /// </summary>
        public static IUpdateParameterOptions CreateUpdateParameterOptions()
        {
            if (itemManagerLibraryHandle == IntPtr.Zero)
            {
                var directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                itemManagerLibraryHandle = WindowsAPI.LoadLibrary(Path.Combine(directory, "ItemManager.dll"));
                if (itemManagerLibraryHandle == IntPtr.Zero)
                {
                    return null;
                }
            }

            IUpdateParameterOptions updateParameterOptions = null;
            ((CreateUpdateParameterOptionsFunc)WindowsAPI.GetFunctionAddress(
                itemManagerLibraryHandle,
                "CreateUpdateParameterOptions",
                typeof(CreateUpdateParameterOptionsFunc))
                )?.Invoke(out updateParameterOptions);

            return updateParameterOptions;
        }
    }
}
