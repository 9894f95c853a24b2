/*
 * Snapshots the transparency of each superassembly in the data model and of its components, keyed
 * by internal UID, and writes a snapshot back through the tree view items. ApplyToDocument
 * compares against an old snapshot and changes only the part or component flags that differ. Parts
 * or components missing from the old snapshot are skipped. PartTransparency holds one part's flag
 * and its component map.
 */
using System.Collections.Generic;
using CSharpPlugin;
using CSharpPlugin.PCBLoad;

namespace CSharpPlugin.Operations
{
    public class TransparencyCollection
    {
        public Dictionary<int, PartTransparency> Transparencies { get; private set; }


        public TransparencyCollection(Document document)
        {
            Transparencies = new Dictionary<int, PartTransparency>();
            var dataModel = document.GetState_DataModel() as MBA2DocumentDataModel;

            // Each superassembly is cast to PartDesignData. Its flag and each component's flag are
            // copied, and the part is stored under its InternalUID. A repeated UID would make
            // Dictionary.Add throw.
            foreach (var part in dataModel.GetSuperAssembliesList())
            {
                //На данный момент сборками могут быть только платы
                var partData = part as PartDesignData;

                PartTransparency partTransparency = new PartTransparency();
                partTransparency.IsPartTransparent = partData.IsTransparent;
                partTransparency.Components = new Dictionary<int, bool>();

                foreach (var component in partData.Components)
                {
                    partTransparency.Components.Add(component.InternalUID, component.IsTransparent);
                }

                Transparencies.Add(partData.InternalUID, partTransparency);
            }
        }


        //oldState может быть старым, не соответствовать текущему состоянию и при этом не соответствовать document
        public void ApplyToDocument(Document document, TransparencyCollection oldState)
        {
            // Only parts present in both snapshots are processed; parts found only in this
            // snapshot are skipped.
            foreach (int partUid in Transparencies.Keys)
            {
                if(oldState.Transparencies.ContainsKey(partUid))
                {
                    PartTransparency newPartTransparency = Transparencies[partUid];
                    PartTransparency oldPartTransparency = oldState.Transparencies[partUid];

                    //Текущая плата
                    //В текущей модели мы по UID можем легко найти и плату и модуль.
                    //Так что нам в принципе бы даже и не понадобилью тип в запросе.
                    DocumentPanel.DocumentTreeItemBase currentPartData = document.DocumentViewInstance.TreeViewPanelDataContext.FindRecursiveChild(
                        partUid, Export.TreeViewPanel.TreeViewPanelItem.Type.PCBBoard);
                    // The tree item is looked up as a PCB board first and, if that fails, as a
                    // step file.
                    if(currentPartData == null)
                    {
                        currentPartData = document.DocumentViewInstance.TreeViewPanelDataContext.FindRecursiveChild(
                            partUid, Export.TreeViewPanel.TreeViewPanelItem.Type.Stepfile);
                    }

                    // Writes happen only where the values differ. For example, new true and old
                    // false make the tree item transparent, while equal values leave it unchanged.
                    if (newPartTransparency.IsPartTransparent != oldPartTransparency.IsPartTransparent)
                    {
                        currentPartData.IsTransparent = newPartTransparency.IsPartTransparent;
                    }

                    foreach (int componentUiid in newPartTransparency.Components.Keys)
                    {
                        // Components missing from the old snapshot are skipped. Changed ones are
                        // found under the part's tree item by UID with the Component type.
                        if(oldPartTransparency.Components.ContainsKey(componentUiid))
                        {
                            bool oldPartComponentTransparency = oldPartTransparency.Components[componentUiid];
                            bool newPartComponentTransparency = newPartTransparency.Components[componentUiid];

                            if (newPartComponentTransparency != oldPartComponentTransparency)
                            {
                                currentPartData.FindRecursiveChild(componentUiid, 
                                    Export.TreeViewPanel.TreeViewPanelItem.Type.Component).IsTransparent = 
                                    newPartComponentTransparency;
                            }
                        }
                    }
                }
            }
        }


        public class PartTransparency
        {
            public bool IsPartTransparent { get; set; }
            //Ключ: UID компонента, значение: состояние прозрачности
            public Dictionary<int, bool> Components { get; set; }
        }
    }
}
