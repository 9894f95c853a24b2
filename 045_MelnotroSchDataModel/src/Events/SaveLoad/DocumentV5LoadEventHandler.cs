/*
 * Handles the after-import-document event of a version 5 load. Every non-null data object in the
 * event's additional list, then in its base list, is turned into an engine object by the factory,
 * with each list walked from last index to first. That engine object is sent a V5 import/export
 * event if it owns data objects, and images and components then get type-specific handling,
 * components through a subclass. SheetV5LoadEventHandler adds a configurator name and, when no
 * design item id is set, converts library data. The minor version comes from the imported
 * document, and the unit system comes from global settings resolved through IoCProvider.
 */
using System;
using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using RT_SchDataModel;
using SCHInterfaces;
using Rt_SchematicDefines = Rt_Schematic.Rt_SchematicDefines;

namespace Melnotro.Sch.DataModel.Events.SaveLoad
{
    public abstract class DocumentV5LoadEventHandler : DataModelEventHandlerBase
{
    protected DocumentV5LoadEventHandler(IDataModelEventHandler owner) :
        base(owner)
    {
    }

    /// <summary>
    /// A null event, or any code other than after-import, returns false, so the caller sees the
    /// event as not handled.
    /// </summary>
    public override bool HandleEvent(int argCode, ISchDataEvent argEvent) =>
        argEvent != null && argCode switch
        {
            (int)Rt_SchematicDefines.ESCH_EVENT.ESCH_EVENT_AFTER_IMPORT_DOCUMENT => HandleAfterImportDocumentEvent(argEvent),
            _ => false
        };

    private bool HandleAfterImportDocumentEvent(ISchDataEvent argEvent)
    {
        // An after-import code whose event lacks the after-import interface also returns false.
        if (argEvent is ISchDataAfterImportDocumentEvent evt)
        {
            var minorVersion = evt.GetDocument().GetMinorVersion();
            var unitSystem = IoCProvider.Resolve<IGlobalSettings>().GetDefaultUnitSystem();

            ProcessDataObjectList(evt.GetAdditionalDataObjectList(), minorVersion, unitSystem);
            ProcessDataObjectList(evt.GetBaseDataObjectList(), minorVersion, unitSystem);

            return true;
        }

        return false;
    }

    private void ProcessDataObjectList(ISchDataObjectList objectList, int minorVersion,
        Rt_Schematic.TUnitSystem unitSystem)
    {
        // A null list is skipped, so either list may be absent from the event.
        if (objectList == null)
        {
            return;
        }

        // Counts down from Count() - 1 to 0; an empty list runs no iterations.
        for (int i = objectList.Count() - 1; i >= 0; i--)
        {
            if (objectList.Get(i) != null)
            {
                ProcessDataObject(objectList.Get(i), minorVersion, unitSystem);
            }
        }
    }

    private void ProcessDataObject(ISchDataObject dataObject, int minorVersion, Rt_Schematic.TUnitSystem unitSystem)
    {
        var schObject = ObjectsFactory.Instance.CreateObjectByDataObject(dataObject, unitSystem);

        if (schObject is ISchDataObjectOwner schDataObjectOwner)
        {
            schDataObjectOwner.HandleEvent((int)Rt_SchematicDefines.ESCH_EVENT.ESCH_EVENT_IMPORT_EXPORT,
                new SchDataImportExportEvent(TFileFormatVersion._V5));
        }

        // Only images and components get further handling. The as casts yield null on a type
        // mismatch, so a mismatch reaches the handler as null.
        switch (dataObject.GetObjectID())
        {
            case Rt_Schematic.TObjectId.OBJ_IMAGE:
                ProcessImage(schObject as ISchImage, dataObject as ISchDataImage);
                break;
            case Rt_Schematic.TObjectId.OBJ_COMPONENT:
                ProcessComponent(schObject as ISchComponent, dataObject as ISchDataComponent, minorVersion);
                break;
        }
    }

    protected abstract void ProcessComponent(ISchComponent schComponent, ISchDataComponent dataComponent
,int minorVersion);

    private void ProcessImage(ISchImage schImage, ISchDataImage dataImage)
    {
        if (dataImage == null || schImage == null || !dataImage.DataExists())
        {
            return;
        }

        dataImage.GetData(out var buffer, out var buffSize);
    }
}

public class SheetV5LoadEventHandler : DocumentV5LoadEventHandler
{
	public SheetV5LoadEventHandler(IDataModelEventHandler owner) : base(owner)
	{
	}

	protected override void ProcessComponent(ISchComponent schComponent, ISchDataComponent dataComponent, int minorVersion)
	{
		if (schComponent == null)
		{
			return;
		}

		schComponent.AddConfiguratorNameIfNecessary();

		// A null or empty design item id sends the component through ConvertLibraryData_OldToNew;
		// the configurator name has already been added in either case.
		if(string.IsNullOrEmpty(dataComponent.GetDesignItemId()))
		{
			schComponent.ConvertLibraryData_OldToNew();
		}	
	}
}
}
