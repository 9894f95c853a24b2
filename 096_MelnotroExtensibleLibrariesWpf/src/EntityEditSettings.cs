/*
 * Column-level settings for EntityEdit, so a grid column can carry EntityLibraryUIProvider and
 * EntityTypeId and hand them to the editors created for it. RegisterEntityEdit pairs the two types
 * with their factories in the default editor settings provider.
 */
using System;
using System.Windows;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.Xpf.Editors.Settings;

namespace Melnotro.ExtensibleLibraries.Wpf
{
    public class EntityEditSettings : TextEditSettings
    {
        public static readonly DependencyProperty EntityLibraryUIProviderProperty =
            DependencyProperty.Register(
                "EntityLibraryUIProvider",
                typeof(IEntityLibraryUIProvider),
                typeof(EntityEditSettings));

        public static readonly DependencyProperty EntityTypeIdProperty =
            DependencyProperty.Register(
                "EntityTypeId",
                typeof(Guid?),
                typeof(EntityEditSettings));

        static EntityEditSettings()
        {
            RegisterEntityEdit();
        }

        /// <summary>
        /// Called from the static constructors of both this class and EntityEdit, so the pairing
        /// exists whichever of the two types is loaded first.
        /// </summary>
        public static void RegisterEntityEdit()
        {
            EditorSettingsProvider.Default.RegisterUserEditor(
                typeof(EntityEdit),
                typeof(EntityEditSettings),
                () => new EntityEdit(),
                () => new EntityEditSettings());
        }

        public EntityEditSettings()
        {
        }

        public IEntityLibraryUIProvider EntityLibraryUIProvider
        {
            get { return (IEntityLibraryUIProvider)GetValue(EntityLibraryUIProviderProperty); }
            set { SetValue(EntityLibraryUIProviderProperty, value); }
        }

        public Guid? EntityTypeId
        {
            get { return (Guid?)GetValue(EntityTypeIdProperty); }
            set { SetValue(EntityTypeIdProperty, value); }
        }

        /// <summary>
        /// After the base settings are applied, copies the provider and the type id onto the
        /// editor. An editor of any other type gets only the base settings.
        /// </summary>
        protected override void AssignToEditCore(IBaseEdit edit)
        {
            base.AssignToEditCore(edit);

            var entityEdit = edit as EntityEdit;
            if (entityEdit == null)
                return;

            SetValueFromSettings(EntityLibraryUIProviderProperty, () => entityEdit.EntityLibraryUIProvider = EntityLibraryUIProvider);
            SetValueFromSettings(EntityTypeIdProperty, () => entityEdit.EntityTypeId = EntityTypeId);
        }
    }
}
