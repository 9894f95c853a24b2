/*
 * Backs a material picker. It resolves the library data source and grid providers from the
 * container, and keeps the selected entity in two linked forms, an id and a reference. It also
 * opens a settings dialog for the grid. Settings are typed as MaterialLibrarySettings: during
 * configuration their dimension preferences are rebuilt, and after initialization per-dimension
 * display precisions from an optional precision provider are written into them. The dialog passes
 * the grid settings key and the selected type id into a MaterialLibrarySettingsViewModel created
 * in the dialog's own container.
 */
using System;
using System.Windows.Input;
using Melnotro.Common.Transaction;
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Commands;
using Melnotro.Infrastructure.Wpf.Dialogs;
using Melnotro.MaterialLibrary.Component.Configuration;
using Melnotro.MaterialLibrary.Settings;

namespace Melnotro.MaterialLibrary.ViewModels
{
  public class MaterialSelectorViewModel : ViewModelBase
  {
    public const string CViewId = "MaterialSelector";
    public const string CGridSettingsId = "MainGrid";

    private Guid selectedTypeId;
    private Guid? selectedEntityId;
    private EntityReference? selectedEntityReference;

    public MaterialSelectorViewModel(IDIContainer container) : base(container)
    {
      DefaultSourceName = MaterialLibrary.Component.Configuration.Config.UserSourceName;

      LibraryDataSource = container.Resolve<IExtensibleLibraryDataSource>();

      GridSettingsIdProvider = container.Resolve<IEntityGridSettingsIdProvider>();
      ColumnsProvider = container.Resolve<IColumnsProvider>();
      AttachedPropertiesProvider = container.Resolve<IAttachedPropertiesProvider>();
      PropertyVisualMetadataProvider = container.Resolve<IPropertyVisualMetadataProvider>();
      // TryResolve leaves this null when no precision provider is registered, and SetPrecisions
      // then does nothing.
      PrecisionProvider = container.TryResolve<IPrecisionProvider>();

      OpenSettingsCommand = new SimpleCommand(OpenSettingsExecuted, OpenSettingsCanExecute);
    }

    public override string ViewId => CViewId;

    public string DefaultSourceName { get; }

    public IPrecisionProvider PrecisionProvider { get; }
    public IExtensibleLibraryDataSource LibraryDataSource { get; }
    public IColumnsProvider ColumnsProvider { get; }
    public IAttachedPropertiesProvider AttachedPropertiesProvider { get; }
    public IPropertyVisualMetadataProvider PropertyVisualMetadataProvider { get; }
    // Settings path for GridSettings 
    public string GrigSettingsKey => SettingsPath.Combine(FullSettingsPath, CGridSettingsId);
    public IEntityGridSettingsIdProvider GridSettingsIdProvider { get; }
    public ICommand OpenSettingsCommand { get; }
    public ICommand SaveChangesCommand { get; }
    protected override Type RequiredSettingsType => typeof(MaterialLibrarySettings);

    /// <summary>
    /// Hides the base Settings with a typed view; the cast throws if the base holds an object that
    /// is not a MaterialLibrarySettings.
    /// </summary>
    public new MaterialLibrarySettings Settings
    {
      get => (MaterialLibrarySettings) base.Settings;
      set => base.Settings = value;
    }

    protected override void ConfigureSettings()
    {
      // Replaces the DimPreferences the loaded settings had with one built from the current global
      // preferences, or with auto-unit preferences when none are current.
      if (Settings != null)
      {
        Settings.DimPreferences = DimPreferences.Current != null ? new DimPreferences(DimPreferences.Current)
          : DimPreferences.CreateAutoUnitPreferences();
      }
    }

    protected override object CreateDefaultSettings()
    {
      return new MaterialLibrarySettings
      {
        DimPreferences = DimPreferences.CreateAutoUnitPreferences()
      };
    }

    protected override void OnAfterInitialized()
    {
      if (Settings?.DimPreferences != null)
      {
        SetPrecisions(Settings?.DimPreferences);
      }
    }

    /// <summary>
    /// For every Dimension and UnitSystem, stores digit-based auto precision taken from the
    /// provider: MetricDigits for Metric and ImperialDigits for any other system. A missing unit
    /// preference is added first, and any existing auto precision for each system is overwritten.
    /// </summary>
    private void SetPrecisions(DimPreferences preference)
    {
      if (preference == null || PrecisionProvider == null)
      {
        return;
      }

      foreach (Dimension dimension in Enum.GetValues(typeof(Dimension)))
      {
        DimUnitPreferences unitPreference;
        if (!preference.UnitPreferences.TryGetByKey(dimension, out unitPreference))
        {
          unitPreference = new DimUnitPreferences(dimension);
          preference.UnitPreferences.Add(unitPreference);
        }

        foreach (UnitSystem unitSystem in Enum.GetValues(typeof(UnitSystem)))
        {
          var digits = unitSystem == UnitSystem.Metric ?
            PrecisionProvider.MetricDigits : PrecisionProvider.ImperialDigits;

            var autoPrecision = new DimUnitAutoPrecision(DimUnitAutoPrecisionType.Digits,
                digits);
          // Length gets per-unit overrides on top of the system default: with MetricDigits of 3,
          // metric lengths show 3 digits but micrometres show 2, and imperial inches show 6.
          if (dimension == Dimension.Length)
          {
            if (unitSystem == UnitSystem.Metric)
            {
              IDimValue value = Melnotro.Data.Dimensional.LengthMicrometreValue.Zero;
              autoPrecision.UnitsAutoPrecisionMap.Add(value.DimUnitId, 2);
            }
            else
            {
              IDimValue value = Melnotro.Data.Dimensional.LengthInchValue.Zero;
              autoPrecision.UnitsAutoPrecisionMap.Add(value.DimUnitId, 6);
            }
          }

          unitPreference.AutoPrecisions[unitSystem] = autoPrecision;
        }
      }
    }

    public Guid SelectedTypeId
    {
      get => selectedTypeId;
      set => SetAndNotify(ref selectedTypeId, value);
    }

    public Guid? SelectedEntityId
    {
      get => selectedEntityId;
      set => SetAndNotify(ref selectedEntityId, value, OnSelectedEntityIdChanged);
    }

    public EntityReference? SelectedEntityReference
    {
      get => selectedEntityReference;
      set => SetAndNotify(ref selectedEntityReference, value, OnSelectedEntityReferenceChanged);
    }

    private void OnSelectedEntityIdChanged()
    {
      // A null id clears the reference, as does a null result from GetEntity.
      IEntity entity = SelectedEntityId != null ? LibraryDataSource.GetEntity(SelectedEntityId.Value) : null;
      SelectedEntityReference = entity?.Reference;
    }

    /// <summary>
    /// Mirrors the reference back into the id, so setting either property updates the other.
    /// </summary>
    private void OnSelectedEntityReferenceChanged()
    {
      SelectedEntityId = SelectedEntityReference?.Id;
    }

    private void OpenSettingsExecuted()
    {
		UIService.ExceptionBarrier(() => 
		{
			// The manual 400 by 600 size overrides content sizing. The settings' DimPreferences
			// are attached to the dialog window so dimensional values inside it use the same units
			// and precision.
			UIService.DialogService.ShowDialog("Material Library Settings", DialogButtons.OKCancel, onWindowCreated: wnd =>
			{
				wnd.Window.SizeToContent = System.Windows.SizeToContent.Manual;
				wnd.Window.Width = 400;
				wnd.Window.Height = 600;
				Data.Dimensional.Wpf.UIDimPreferences.SetDimPreferences(wnd.Window, Settings.DimPreferences);

				IUIService uiService = wnd.WindowContainer.Resolve<IUIService>();
				// Created through the dialog window's container with constructor arguments
				// overridden by name; CanEditSettings is then set to false, replacing the true set
				// in that constructor.
				MaterialLibrarySettingsViewModel viewModel = uiService.ViewModelFactory.Create<MaterialLibrarySettingsViewModel>(new CtorParameterOverride("gridSettingsKey", GrigSettingsKey), new CtorParameterOverride("typeId", SelectedTypeId));
				viewModel.CanEditSettings = false;
				wnd.Content = viewModel;
			});
		}); 
    }

    private bool OpenSettingsCanExecute()
    {
      return true;
    }
  }
}
