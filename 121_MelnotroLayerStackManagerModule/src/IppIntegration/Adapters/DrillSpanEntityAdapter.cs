/*
 * Exposes one drill span's name, start and stop layers and symmetry as properties. Each change to
 * a new value is sent to the document's drill span editor as a complete drill span record, inside
 * the base class's undo scope. SourceDrillSpan supplies the span's identity and the fields not
 * edited here, so it must be set before any change is pushed. Initializing suppresses pushes while
 * values are being loaded.
 */
using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure.Validation;
using Melnotro.LayerStackManager;
using Melnotro.LayerStackManager.Integrations.DrillSpan;
using Melnotro.LayerStackManager.Module.ViewModel;
using Melnotro.LayerStackManager.Services;
using System;
using Properties = Melnotro.LayerStackManager.Module.Properties;

namespace Melnotro.LayerStackManager.Module.IppIntegration.Adapters
{
	public class DrillSpanEntityAdapter : BaseLayerStackEntityAdapter, ILayerStackDrillSpanEntity
	{
		public DrillSpanEntityAdapter() : base(Integrations.ObjectType.Drill)
		{
		}

		public IDrillSpan SourceDrillSpan { get; set; }
		public bool IsDrillSpanSelected { get; set; }

		private string name;
		private Guid? startLayerId;

		private Guid? stopLayerId;

		private bool isSymmetric;

		public string Name
		{
			get { return name; }
			set
			{
				// An equal value returns here, so reassigning the current value sends no message
				// and records no undo step.
				if (name == value)
					return;
				name = value;
				UpdateDrillSpanData(nameof(Name));
			}
		}

		public Guid? StartLayerId
		{
			get { return startLayerId; }
			set
			{
				if (startLayerId == value)
					return;
				startLayerId = value;
				UpdateDrillSpanData(nameof(StartLayerId));
			}
		}

		public Guid? StopLayerId
		{
			get { return stopLayerId; }
			set
			{
				if (stopLayerId == value)
					return;
				stopLayerId = value;
				UpdateDrillSpanData(nameof(StopLayerId));
			}
		}

		public bool IsSymmetric
		{
			get { return isSymmetric; }
			set
			{
				if (isSymmetric == value)
					return;
				isSymmetric = value;
				UpdateDrillSpanData(nameof(IsSymmetric));
			}
		}

		public bool CanBeSymmetric { get; set; }
		public string CanNotBeSymmetricReason { get; set; }

		/// <summary>
		/// Null until both the document and the source span are set. Otherwise it wraps the
		/// document's annotations for this span in the document's own validation context.
		/// </summary>
		public IValidationResult DrillSpanValidationResults => StackupDocument == null || SourceDrillSpan == null ? null :
		new ValidationResult(StackupDocument.ValidationResult.ValidationContext, StackupDocument.ValidationResult.GetAnnotationsForTarget(SourceDrillSpan));

		public ConductiveLayerItem[] AvailableDrillSpanStartStopLayers { get; set; }

		/// <summary>
		/// The ForceUpdateMessage goes out even when UpdateSource then skips the edit. propertyName
		/// names the undo action and is carried in the transaction context, and the source span's
		/// stack id picks the stack to update.
		/// </summary>
		private void UpdateDrillSpanData(string propertyName)
		{
			if (Initializing || StackupDocument?.DocumentServices?.DrillSpanEditor == null)
				return;
			Messenger?.Send(new UI.Messages.ForceUpdateMessage(this));
			UpdateSource(string.Format(Properties.Resources.UIAction_ChangeLayerProperty, propertyName),
				()=>
				{
					var drillSpanData = GetDrillSpanData();
					StackupDocument.DocumentServices.DrillSpanEditor.UpdateDrillSpan(drillSpanData, SourceDrillSpan.DrillSpanId.StackId,
						IppTransactionContext.CreateFromPropertyChanged(Integrations.ObjectType.Drill, propertyName));
				});
		}

		/// <summary>
		/// CustomName keeps the span's existing custom name when Name equals the auto name. Any
		/// other Name becomes the custom name. Id, AutoName and Type are copied unchanged from the
		/// source span.
		/// </summary>
		private IDrillSpanData GetDrillSpanData()
		{
			// Start, stop and symmetry come from the adapter's fields, the custom name from Name;
			// id, auto name and type come unchanged from the source span.
			var drillSpanData = new Melnotro.LayerStackManager.DrillSpanData
			{
				Id = SourceDrillSpan.Id,
				AutoName = SourceDrillSpan.AutoName,
				CustomName = Name == SourceDrillSpan.AutoName ? SourceDrillSpan.CustomName : Name,
				StartLayerId = this.StartLayerId,
				StopLayerId = this.StopLayerId,
				Type = SourceDrillSpan.Type,
				IsSymmetric = this.IsSymmetric,
			};
			return drillSpanData;
		}
	}
}
