/*
 * Moves a schematic object interactively with the mouse and lets the user rotate or flip it during
 * the move. Init opens a MOVE transaction on a command manager bound to the object. Every move,
 * rotation and flip goes through that manager followed by UpdateSchData, and Finish stores or
 * reverts the whole transaction depending on FinishedSuccessfully. The manager is created in Init,
 * and every handler and mouse move dereferences it. The subclass brackets the command with
 * LOCATION_CHANGE begin and end notifications unless interactive processes are paused.
 */
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects.DocumentData;
using Melnotro.Sch.DataModel.EngineObjects.DocumentDataObjects;
using Melnotro.Sch.DataModel.EngineObjects.DocumentDataObjects.Graphical;
using Melnotro.Sch.DataModel.EngineObjects.DocumentDataObjects.Graphical.Dependent;
using Melnotro.Sch.DataModel.EngineObjects.DocumentDataObjects.Graphical.Parent;
using Melnotro.Sch.DataModel.EngineObjects.DocumentDataObjects.ObjectManager;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.Interfaces;
using Melnotro.Sch.Interfaces.Compilation;
using Melnotro.Sch.Core.Editor;
using Melnotro.Sch.Core.Services;
using RT_InteractiveProcess;
using SCHClient;
using SCHInterfaces;
using Melnotro.Sch.Core.Editor.Undoredo;
using Rt_Schematic;
using rt_basic;

namespace Melnotro.Sch.Core.Interactive
{
	public class GraphicallyEditLocationCmd : GraphicallyEditObjectNotifyViewsCmd
	{
		/// <summary>
		/// Both constructors set this to true and nothing changes it, so hot-spot refreshing is
		/// always on.
		/// </summary>
		private readonly bool drawHotSpotsInMouseMove;

		/// <summary>
		/// Last orientation seen, so DrawInverted refreshes highlighted spots only when a rotation
		/// or flip has changed it.
		/// </summary>
		private TRotationBy90 oldOrientation;
		
		/// <summary>
		/// Null until Init runs.
		/// </summary>
		private SchCommandManager commandManager;
		
		public GraphicallyEditLocationCmd(SCHInterfaces.ISCH_GraphicalViewInterface schView, SCHInterfaces.IGraphicalObject handleToObject)
			: base(schView, handleToObject)
		{    
			this.drawHotSpotsInMouseMove = true;
		}
		
		public GraphicallyEditLocationCmd(SCHInterfaces.ISCH_GraphicalViewInterface schView)
			: base(schView)
		{
			this.drawHotSpotsInMouseMove = true;
		}
		
		/// <summary>
		/// The transaction is opened and bound to the object before base.Init. The initial
		/// OnMouseMove then applies a move to the current cursor location, and that move is
		/// recorded inside the transaction.
		/// </summary>
		public override void Init()
		{
			commandManager = Melnotro.Sch.Base.Utils.IoCProvider.Resolve<ISchDynamicCompilatorExt>().CreateCommandManager(null, SchDocument.GetState_DocumentName(), false) as SchCommandManager;
			commandManager.BeginTransaction(TSchCommandType.MOVE);
			commandManager.SetObject(ObjectHandle);
			base.Init();
			SetMovableAreaMarginRect();

			OnMouseMove(LastCursorLocation);

			// The orientation is captured after the initial move, and only for components.
			var schComponent = ObjectHandle as SCHInterfaces.ISchComponent;
			if (schComponent != null)
				oldOrientation = schComponent.GetState_Orientation();
		}

		protected override void DrawInverted()
		{
			if (drawHotSpotsInMouseMove)
			{
				var schComponent = ObjectHandle as SCHInterfaces.ISchComponent;
				if (schComponent != null)
				{
					var orientation = schComponent.GetState_Orientation();
					if (orientation != oldOrientation)
					{
						schComponent.UpdateHighlightedSpots();
						oldOrientation = orientation;
					}
				}
			}

			base.DrawInverted();
		}

		protected override void InitHandlers()
		{
			base.InitHandlers();

			AddHandler("@PLSCH:InteractiveXFlip", HandleXFlip);
			AddHandler("@PLSCH:InteractiveYFlip", HandleYFlip);
			AddHandler("@PLSCH:InteractiveRotate", HandleRotate);
			AddHandler("@PLSCH:InteractiveRotateCW", HandleRotateCW);
		}

		/// <summary>
		/// Recomputes the movable area margin after a rotation or mirror, then refreshes hot spots.
		/// </summary>
		private void UpdateAfterEdit()
		{
			SetMovableAreaMarginRect();
			if (drawHotSpotsInMouseMove)
			{
				ObjectHandle.UpdateHighlightedSpots();
			}
		}


		/// <summary>
		/// Rotates about LastLocation, the point the object was last moved to; HandleRotate uses
		/// the opposite 90-degree step.
		/// </summary>
		protected virtual void HandleRotateCW()
		{
			commandManager.Rotate(LastLocation, TRotationBy90.SCH_ROTATE90_270);

			commandManager.UpdateSchData();

			UpdateAfterEdit();
		}

		protected virtual void HandleRotate()
		{
			commandManager.Rotate(LastLocation, TRotationBy90.SCH_ROTATE90_90);

			commandManager.UpdateSchData();
			UpdateAfterEdit();
		}

		/// <summary>
		/// A Y flip is composed of a 180-degree rotation followed by the same mirror that
		/// HandleXFlip uses, both about LastLocation.
		/// </summary>
		protected virtual void HandleYFlip()
		{
			commandManager.Rotate(LastLocation, TRotationBy90.SCH_ROTATE90_180);
			commandManager.Mirror(LastLocation);

			commandManager.UpdateSchData();

			UpdateAfterEdit();
		}

		protected virtual void HandleXFlip()
		{
			commandManager.Mirror(LastLocation);

			commandManager.UpdateSchData();
			UpdateAfterEdit();
		}

		/// <summary>
		/// Snapping comes first, so both the base handler and the transform see the snapped point.
		/// During mouse zoom the transform is skipped and LastLocation stays put, so the next move
		/// applies the whole accumulated offset.
		/// </summary>
		public override void OnMouseMove(TLocation argPoint)
		{
			if (SchDocument.GetState_SnapGridOn())
			{
				GeometryUtils.SnapToGrid(ref argPoint, SchDocument.GetState_SnapGridSize());
			}
			
			base.OnMouseMove(argPoint);
			if (!SchView.InMouseZoom())
			{
				TransformObject(argPoint);
			}

			if (this.drawHotSpotsInMouseMove)
			{
				ObjectHandle.UpdateHighlightedSpots();
			}
		}

		protected override void GetHotSpotsOfInterest(SCHInterfaces.IHotSpotArray hotSpotArray)
		{
			hotSpotArray.Reset();
			hotSpotArray.AddObjectHotSpots(ObjectHandle);
			// An object with no hot spots of its own falls back to its location as a single hot
			// spot.
			if (hotSpotArray.GetState_Count() == 0)
			{
				hotSpotArray.AddSingleLocation(ObjectHandle.GetState_Location());
			}
		}

		/// <summary>
		/// Moves by the offset from the last location: LastLocation (100,200) and location
		/// (130,180) give Move(30,-20). LastLocation is then updated so the next offset is relative
		/// to this point.
		/// </summary>
		protected override void TransformObject(TLocation location)
		{
			commandManager.Move(location.X - LastLocation.X, location.Y - LastLocation.Y);

			commandManager.UpdateSchData();
			LastLocation = location;
		}

		public override void Finish()
		{
			base.Finish();

			// Robots are re-enabled before the transaction is stored or reverted.
			commandManager.EnableRobots(true);

			if (FinishedSuccessfully())
			{
				commandManager.StoreChanges();
			}
			else
			{
				commandManager.RevertChanges();
			}
		}
	}

	class GraphicallyEditLocationNotifyViewsCmd : GraphicallyEditLocationCmd
	{
		public GraphicallyEditLocationNotifyViewsCmd(SCHInterfaces.ISCH_GraphicalViewInterface schView, SCHInterfaces.IGraphicalObject handleToObject)
			: base(schView, handleToObject)
		{ }

		public GraphicallyEditLocationNotifyViewsCmd(SCHInterfaces.ISCH_GraphicalViewInterface schView)
			: base(schView)
		{ }

		/// <summary>
		/// The begin notification is sent after base.Init, so the object has already been moved to
		/// the cursor. A null owner document skips it.
		/// </summary>
		public override void Init()
		{
			base.Init();

			if (!this.PauseInteractiveProcesses())
			{
				var doc = this.ObjectHandle.GetOwnerDocumentExt();
				doc?.GetState_ViewNotifier().InteractiveProcessBegin(TInteractiveProcessType.LOCATION_CHANGE, this.ObjectHandle);
			}
		}

		/// <summary>
		/// The end notification is sent before base.Finish stores or reverts the changes.
		/// </summary>
		public override void Finish()
		{
			if (!this.PauseInteractiveProcesses())
			{
				var doc = this.ObjectHandle.GetOwnerDocumentExt();
				doc?.GetState_ViewNotifier().InteractiveProcessEnd(TInteractiveProcessType.LOCATION_CHANGE, this.ObjectHandle);
			}

			base.Finish();
		}
	}
}
