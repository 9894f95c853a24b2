/*
 * Defines three AutoMapper maps that each fill a different slice of one StackupEntityAdapter: the
 * stack's name and flex flag, its layer counts and thicknesses, and document-level stackup
 * settings. Every map sets the adapter's Initializing flag to true before copying and back to
 * false afterwards, so each copy is bracketed by the flag. All unlisted destination members are
 * ignored, so mapping onto an existing adapter leaves values written by the other maps in place.
 */
namespace Melnotro.LayerStackManager.Module.IppIntegration.Mapping
{
    using Melnotro.LayerStackManager.UI.ViewModels;
    using AutoMapper;
    using Adapters;

    public partial class ViewModelToIPPAdapterProfile : Profile
    {
        /// <summary>
        /// Only declares the maps. AutoMapper reads them when its configuration is built, so this
        /// must be called during the profile's setup.
        /// </summary>
        private void RegisterStackupMapping()
        {
            // Identity slice: the source Name goes to StackName, and IsFlex is copied as is.
            this.CreateMap<ILayerStack, StackupEntityAdapter>()
                 .BeforeMap((model, adapter) => { adapter.Initializing = true; })
                     .ForMember(dst => dst.IsFlex,
                         opt => opt.MapFrom(x => x.IsFlex))
                     .ForMember(dst => dst.StackName,
                         opt => opt.MapFrom(x => x.Name))
                 .AfterMap((model, adapter) => { adapter.Initializing = false; })
                 .ForAllOtherMembers(opt => opt.Ignore());


            // The counts are the Count of the two info collections. For example, four entries in
            // ElectricLayersInfo give ElectricLayersCount 4. The thickness values are copied
            // directly.
            this.CreateMap<ILayerStackInfo, StackupEntityAdapter>()
                .BeforeMap((model, adapter) => { adapter.Initializing = true; })
                    .ForMember(dst => dst.ElectricLayersCount,
                        opt => opt.MapFrom(x => x.ElectricLayersInfo.Count))
                    .ForMember(dst => dst.IsolationLayersCount,
                        opt => opt.MapFrom(x => x.IsolationLayersInfo.Count))
                    .ForMember(dst => dst.ElectricLayersThickness,
                        opt => opt.MapFrom(x => x.ElectricLayersThickness))
                    .ForMember(dst => dst.IsolationLayersThickness,
                        opt => opt.MapFrom(x => x.IsolationLayersThickness))
                    .ForMember(dst => dst.TotalThickness,
                        opt => opt.MapFrom(x => x.TotalThickness))
                .AfterMap((model, adapter) => { adapter.Initializing = false; })
                .ForAllOtherMembers(opt => opt.Ignore());


            // Most values come from the nested Document.Stackup. IsPrintedType and SelectedLayerId
            // are renamed to IsPrinted and LayerId.
            this.CreateMap<StackupMainViewModel, StackupEntityAdapter>()
                .BeforeMap((model, adapter) => { adapter.Initializing = true; })
                    .ForMember(dst => dst.StackSymmetry,
                        opt => opt.MapFrom(x => x.Document.Stackup.IsSymmetric))
                    .ForMember(dst => dst.LibraryCompliance,
                        opt => opt.MapFrom(x => x.Document.Stackup.LibraryCompliance))
                    .ForMember(dst => dst.RoughnessModelType,
                        opt => opt.MapFrom(x => x.Document.Stackup.RoughnessModelType))
                    .ForMember(dst => dst.RoughnessFactorModelSR,
                        opt => opt.MapFrom(x => x.Document.Stackup.RoughnessFactorModelSR))
                    .ForMember(dst => dst.RoughnessFactorModelRF,
                        opt => opt.MapFrom(x => x.Document.Stackup.RoughnessFactorModelRF))
                    .ForMember(dst => dst.IsRigidFlex,
                        opt => opt.MapFrom(x => x.IsRigidFlex))
                    .ForMember(dst => dst.IsPrinted,
                        opt => opt.MapFrom(x => x.IsPrintedType))
                    .ForMember(dst => dst.LayerId,
                        opt => opt.MapFrom(x => x.SelectedLayerId))
                .AfterMap((model, adapter) => { adapter.Initializing = false; })
                .ForAllOtherMembers(opt => opt.Ignore());
        }
    }
}
