using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Interfaces.Design;
using Rt_Schematic;

namespace Melnotro.Sch.Core.Design
{
    /// <summary>
    /// Base class
    /// The ancestor of all types of project objects.
    /// </summary>
    public abstract class CoreObject : ICoreObject, IIdentifiable
    {
        public Layer2Id Id { get; }

        public CoreObject OwnerObject { get; private set; }

        protected CoreObject(Layer2Id id)
        {
            Id = id;
        }

        protected CoreObject(CoreObject coreObject)
        {
            Id = coreObject.Id;
        }

        /// <summary>
        /// Change owner to an existing one
        /// </summary>
        public void SetOwner(CoreObject owner)
        {
            OwnerObject = owner;
        }

        /// <summary>
        /// Search for schematic sheet in the entire project.
        /// Designed to search for objects which is usually owned by
        /// other objects, not the schematic sheet directly.
        /// </summary>
        public SchematicData GetSchematic(ProjectData projectOwner)
        {
            return projectOwner.Schematics.Get(GetSchematicId());
        }

        public SchematicData GetSchematic(ISchematicsCollection schematics)
        {
            return schematics.Get(GetSchematicId());
        }

        /// <summary>
        /// Walks up the owner chain to the first schematic sheet. It returns null when there is no
        /// owner, and the public getters below would then throw.
        /// </summary>
        protected virtual SchematicData GetSchematic()
        {
            if (OwnerObject is SchematicData schematic)
            {
                return schematic;
            }

            return OwnerObject?.GetSchematic();
        }

        public virtual Layer2Id GetSchematicId()
        {
            return GetSchematic().Id;
        }

        public virtual string GetSchematicFilePath()
        {
            return GetSchematic().GetFilePath();
        }

        public virtual string GetSchematicName()
        {
            return GetSchematic().GetName();
        }

        public virtual TUnitSystem GetSchematicDisplaySystem()
        {
            return GetSchematic().GetDisplaySystem();
        }

        #region ICoreObject

        public string GetUniqueId()
        {
            return Id.ToString();
        }

        #endregion
    }
}
