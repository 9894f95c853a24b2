/*
 * Wraps a component template as a read-only preview entity whose name, description and component
 * type come from the model, and whose status summarises the template's violations.
 */
using System.Linq;
using LibraryMigrator.Engine.ComponentTemplateManager.Types;
using LibraryMigrator.Server.ViewModels.AdvancedMigration.Violations;


namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Preview.Entities
{
    public class ComponentTemplateViewModel : EntityBaseViewModel
    {
        public ComponentTemplateViewModel(ComponentTemplate model)
        {
            Model = model;
            // The status is built once here from the violation list, so it reflects the violations
            // present when this object is created.
            EntityStatus = GetStatus();
        }

        private ComponentTemplate Model { get; }

        public override EntityType EntityType => EntityType.ComponentTemplate;

        public override string Name
        {
            get { return Model.Name; }
            // Assignments are discarded, so the name always comes from the model.
            set {}
        }

        public override bool AllowEditName => false;

        public override string Description
        {
            get { return Name; }
            set {}
        }

        public override bool AllowEditDescription => false;

        public string ComponentType => Model.ComponentTypeName;

        public override bool AllowEditComponentType => false;

        public override string GetData(string fieldName)
        {
            // Matches the literal field name "ComponentType" and returns the model's type name;
            // any other field falls back to the base lookup.
            if (fieldName == nameof(ComponentType))
                return ComponentType;
            return base.GetData(fieldName);
        }

        private ViolationSummaryViewModel GetStatus()
        {
            return new ViolationSummaryViewModel(
                Model.ViolationList.Select(
                    v => new ViolationPair {Level = v.Level, Description = v.Description}).ToArray());
        }

        public override bool IsEntityExcluded { get; set; }

        public override bool IsExcludable => false;
    }
}
