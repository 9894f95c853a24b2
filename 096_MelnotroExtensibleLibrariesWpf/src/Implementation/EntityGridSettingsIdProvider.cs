using Melnotro.Infrastructure.Components.Hosting;
using Melnotro.Infrastructure.Settings;
using System;

namespace Melnotro.ExtensibleLibraries.Wpf.Implementation
{
    /// <summary>
    ///     Basic implementation of <see cref="IEntityGridSettingsIdProvider"/> interface.
    /// 
    ///     Provides <see cref="SettingsSectionId"/> for targeted <see cref="EntityGrid"/> 
    ///     according to such conventions:
    ///     <para/>
    ///     If <see cref="EntityGridConfigurator"/> configures multiple grids for component, 
    ///     each configurable <see cref="EntityGrid"/> must be defined as named template. This
    ///     patricular template's name should be passed used as key to retrive appropriate settings.
    ///     The template name will be supplied as grid-key in method <see cref="GetGridSettingsSectionId(string, Guid)"/>.
    ///     <para/>
    ///     Taken id consists of converted string of targted grid-key and internal indentification of it.
    ///     This converted string replaces the <see cref="SubId"/> from its <see cref="SettingsId">default</see>.
    /// </summary>
    public class EntityGridSettingsIdProvider : IEntityGridSettingsIdProvider
    {
        /// <summary>
        ///     Constructor that creates a new instance of <see cref="EntityGridSettingsIdProvider"/>.
        /// </summary>
        /// <param name="hostingProvider">
        ///     Theinstance that measure the <see cref="ComponentId"/>.
        /// </param>
        public EntityGridSettingsIdProvider(
            IComponentHostingProvider hostingProvider
        ) {
            // Read once in the constructor; a later change in the hosting provider's id is not
            // picked up.
            ComponentId = hostingProvider.ComponentId;
        }

        /// <summary>
        ///     Gets identifier of the managed component instance. 
        ///     Component should take an instance of this class 
        ///     as dependency by constructor to get right id for its component.
        /// </summary>
        protected string ComponentId { get; }

        /// <summary>
        ///     Content Managment Stands-in:
        ///     Provides with identifier of a section, 
        ///     where responsible <see cref="EntityGrid"/>'s&lt;T&gt; settings will be stored.
        ///     <para/>
        ///     Taken id consists of converted string of targted grid-key and internal indentification of it.
        ///     This converted string replaces the <see cref="SubId"/> from its <see cref="SettingsId">default</see>.
        /// </summary>
        /// <param name="gridKey">
        ///     Targeted grid-key or null if they are not present.
        /// </param>
        /// <param name="typeId">
        ///     Specific type id to which grid use to get extented properities.
        /// </param>
        /// <returns>
        ///     Identifier of requested section.
        /// </returns>
        public SettingsSectionId GetGridSettingsSectionId(string gridKey, Guid typeId)
        {
            // A null grid key gives an empty segment, for example "/" followed by the type id.
            // Grids with the same key and type id in one component share a section.
            return new SettingsSectionId(ComponentId, $"{gridKey}/{typeId}");
        }
    }
}
