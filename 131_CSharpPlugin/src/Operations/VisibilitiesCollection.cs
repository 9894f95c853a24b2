using System.Collections.Generic;
using CSharpPlugin;
using CSharpPlugin.Export.TreeViewPanel;
using CSharpPlugin.PCBLoad;
using RT_MBA.DataModel;

namespace CSharpPlugin.Operations
{
    /// <summary>
    /// Snapshot of part and component visibility, keyed by part UID and then component UID.
    /// </summary>
    public class VisibilitiesCollection
    {
        public Dictionary<int, PartVisibility> Visibilities { get; private set; }


        public VisibilitiesCollection(Document document)
        {
            Visibilities = new Dictionary<int, PartVisibility>();
            var dataModel = document.GetState_DataModel() as MBA2DocumentDataModel;

            foreach (var part in dataModel.GetSuperAssembliesList())
            {
                //На данный момент сборками могут быть только платы и степы
                var partData = part as PartDesignData;

                PartVisibility partVisibility = new PartVisibility();
                partVisibility.IsPartVisible = partData.IsVisible;
                partVisibility.Components = new Dictionary<int, bool>();

                foreach (var component in partData.Components)
                {
                    partVisibility.Components.Add(component.InternalUID, component.IsVisible);
                }

                Visibilities.Add(partData.InternalUID, partVisibility);
            }
        }


        //НЕ ВЫНОСИТЬ ПРИМЕНЕНИЕ В ТВ И В 3Д на ОПЕРАЦИОННЫЙ УРОВЕНЬ!
        public void ApplyToDocument(Document document)
        {
            // Every current part and component must exist in this snapshot, or the dictionary
            // lookup throws.
            var dataModel = document.GetState_DataModel() as MBA2DocumentDataModel;

            foreach (var part in dataModel.GetSuperAssembliesList())
            {
                //На данный момент сборками могут быть только платы и степы
                var partData = part as PartDesignData;

                //Текущая плата
                PartVisibility newPartVisibility = Visibilities[partData.InternalUID];

                // Only the data model is written here; the caller must then refresh the tree view
                // and 3D view.
                partData.IsVisible = newPartVisibility.IsPartVisible;

                foreach (MBoardComponent component in partData.Components)
                {
                    component.IsVisible = newPartVisibility.Components[component.InternalUID];
                }

                //Обновление TV и 3D-вида будет снаружи!
            }
        }


        public class PartVisibility
        {
            public bool IsPartVisible { get; set; }

            //Ключ: UID компонента, значение: состояние видимости
            public Dictionary<int, bool> Components { get; set; }
        }
    }
}
