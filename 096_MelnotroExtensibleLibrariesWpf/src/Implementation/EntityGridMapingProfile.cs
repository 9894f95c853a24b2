/*
 * AutoMapper profile that copies grid settings onto an existing GridSettings instance. It also
 * maps column settings and property definitions into their editable forms.
 */
namespace Melnotro.ExtensibleLibraries.Wpf.Implementation
{
using Melnotro.Infrastructure.Settings;
using AutoMapper;
using Melnotro.Infrastructure.Mapping.AutoMapper;
using Melnotro.Infrastructure.Extensions;

public class EntityGridMapingProfile : Profile
{
  public EntityGridMapingProfile()
  {
    // Null source collections and values map to null instead of empty defaults.
    AllowNullCollections = true;
    AllowNullDestinationValues = true;

    // ColumnSettings is left out of member mapping and synchronized afterwards. The sync helper
    // gets a predicate accepting every entry, a factory creating a fresh ColumnSettings, and an
    // updater mapping each source value onto its destination value.
    CreateMap<GridSettings, GridSettings>()
        .ForMember(dst => dst.ColumnSettings, opt => opt.Ignore())
        .AfterMap((src, dst, ctx) =>
                  dst.ColumnSettings.SynchronizeWith(
                      src.ColumnSettings,
                      (srcKey, srcVal, dstVal) => true,
                      (srcKey, srcVal) => new ColumnSettings(),
                      null,
                      (srcKey, srcVal, dstVal) => ctx.Mapper.Map(srcVal, dstVal)));

    CreateMap<IColumnSettings, ColumnSettings>()
      .IgnoreWellKnown();

    CreateMap<IPropertyDefinition, ObservablePropertyDefinition>()
      .IgnoreWellKnown()
      .ForMember(dst => dst.Id, opt => opt.Ignore());

    CreateMap<IPropertyMetadata, ObservablePropertyDefinition>()
      .IgnoreWellKnown();
  }
}
}
