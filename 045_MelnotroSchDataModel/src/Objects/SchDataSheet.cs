/*
 * Represents a schematic sheet document. It sets sheet-wide defaults, repairs a few properties
 * after import, clears a general field on components below it and produces unique ids. Ids come
 * from a generator injected through SetUniqueIdGenerator when one is present; otherwise the base
 * mechanism is used. The status set through SetImportStatus decides whether that fallback gets
 * logged.
 */
using System;
using Melnotro.Sch.DataModel.Data;
using Melnotro.Sch.DataModel.Interfaces;
using Melnotro.Sch.DataModel.Iterator;
using Melnotro.Sch.DataModel.Preferences;
using Melnotro.Sch.DataModel.Utils;
using RT_SchDataModel;
using Rt_Schematic;
using Consts = Rt_Schematic.Consts;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataSheet : SchDataDocument, ISchDataSheet
    {
        public SchDataSheet(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
        }

        public void FixPropertiesAfterImport()
        {
            int gridsize = this.GetHotSpotGridSize();
            const int electricalGridSize30 = 1000000;
            const int electricalGridSize30_8 = 800000;
            // Only these two exact grid sizes are replaced, using the default for the sheet's
            // display unit; any other value is kept.
            if (gridsize == electricalGridSize30 || gridsize == electricalGridSize30_8)
            {
                SetHotSpotGridSize(Consts.cDefaultElectricalGridSize_3[EnumUtils.GetUnitSystem(GetDisplayUnit())]);
            }

            // The sheet number space size must lie between 1 and 16, so 0 or 17 becomes 12, while
            // 1 and 16 are kept.
            if (GetSheetNumberSpaceSize() < 1 || GetSheetNumberSpaceSize() > 16)
            {
                SetSheetNumberSpaceSize(12);
            }
        }

        public bool GetShowHiddenPins()
        {
            return showHiddenPins;
        }

        public void ResetPartsGeneralField()
        {
            var iterator = new SchDataIterator(this);
            // Depth and object id filter are set before enumeration, so the loop sees only objects
            // matching the component object set.
            iterator.SetDepth(TLookupDepth.LD_ChildAll);
            iterator.AddObjectIdFilter(SchDataConsts.ComponentObjectSet);

            foreach (ISchDataObject item in iterator)
            {
                ISchDataComponent comp;
                // Items that do not implement ISchDataComponent are skipped rather than causing an
                // exception.
                if ((comp = item as ISchDataComponent) != null)
                {
                    comp.SetGeneralField(0);
                }
            }
        }

        public void SetShowHiddenPins(bool argValue)
        {
            showHiddenPins = argValue;
        }

        public void SetUniqueIdGenerator(IUniqueIdGenerator uniqueIdGenerator)
        {
            this.uniqueIdGenerator = uniqueIdGenerator;
        }

        public void SetImportStatus(ImportStatus importStatus)
        {
            this.importStatus = importStatus;
        }

        public bool HasUniqueIdGenerator()
        {
            return uniqueIdGenerator != null;
        }

        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);

            SetDocumentBorderStyle(TSheetDocumentBorderStyle.SDBS_BorderStyle);
            SetUseCustomSheet(false);
            SetCustomX(Consts.cDefaultCustomSizeX_Sheet[argUnit]);
            SetCustomY(Consts.cDefaultCustomSizeY_Sheet[argUnit]);
            // The custom sheet gets 6 X zones and 4 Y zones by default.
            SetCustomXZones(6);
            SetCustomYZones(4);
            SetCustomMarginWidth(Consts.cDefaultCustomMarginWidth[argUnit]);
            SetShowTemplateGraphics(false);
            SetTemplateFileName(String.Empty);
            SetBorderOn(true);
            SetReferenceZonesOn(true);
            SetTitleBlockOn(true);
            SetWorkspaceOrientation(TSheetOrientation.SO_Landscape);
            SetSystemFont(1);
            SetSheetStyle(SchDataPreferences.Instance.GetDefaultSheetStyle());
            SetColor(SchDataColorPreferences.Instance.GetSheetBorder());
            SetAreaColor(SchDataColorPreferences.Instance.GetSheetArea());
        }

        public override String GenerateUniqueId()
        {
            if (uniqueIdGenerator != null)
            {
                return uniqueIdGenerator.GenerateUniqueId();
            }

            // The fallback is logged only once import has completed and outside no-GUI mode, so
            // ids made during import or without a GUI use the base mechanism silently.
            if (importStatus == ImportStatus.eCompleted && !SchDataPreferences.Instance.IsNoGUIMode())
            {
                Logger.Error("There is no IUniqueIdGenerator set on the SchDataSheet on which the GenerateUniqueId() was called - using the old mechanism.");
            }

            return base.GenerateUniqueId();
        }

        private bool showHiddenPins;

        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Null until SetUniqueIdGenerator is called; HasUniqueIdGenerator reports whether it is
        /// set.
        /// </summary>
        private IUniqueIdGenerator uniqueIdGenerator;
        private ImportStatus importStatus;
    }
}
