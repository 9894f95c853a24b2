/*
 * No-ERC directive that carries which error kinds and connection pairs to suppress, or a flag to
 * suppress everything. These values are set at construction and only read afterwards. The
 * orientation comes from no-ERC data and is flipped when the directive is mirrored.
 */
namespace Melnotro.Sch.Core.Design
{
	using System.Collections.Generic;
	using Melnotro.Sch.Core.Utils;
	using Rt_Schematic;

	/// <summary>
	/// Represents a no-ERC directive object.
	/// </summary>
	public class NoErc : DirectiveObject
	{
		private readonly List<string> errorKindSetToSuppress;
		private readonly string connectionPairsToSuppress;
		private readonly bool suppressAll;

		/// <summary>
		/// Gets SCH data backed from SCH server.
		/// </summary>
		public new RT_SchDataModel.ISchDataNoERC? SchData => base.SchData as RT_SchDataModel.ISchDataNoERC;

		public NoErc(
			Layer2Id id,
			Point location,
			List<string> errorKindSetToSuppress,
			string connectionPairsToSuppress,
			bool suppressAll)
			: base(id, location)
		{
			// The list is stored as passed, so later changes to the caller's list show up here.
			// The copy constructor makes its own list instead.
			this.errorKindSetToSuppress = errorKindSetToSuppress;
			this.connectionPairsToSuppress = connectionPairsToSuppress;
			this.suppressAll = suppressAll;
		}

		public NoErc(NoErc noErc)
			: base(noErc)
		{
			this.errorKindSetToSuppress = new List<string>(noErc.errorKindSetToSuppress);
			this.connectionPairsToSuppress = noErc.connectionPairsToSuppress;
			this.suppressAll = noErc.suppressAll;
		}

		public IReadOnlyList<string> GetErrorKindSetToSuppress()
		{
			return this.errorKindSetToSuppress;
		}

		public string GetConnectionPairsToSuppress()
		{
			return this.connectionPairsToSuppress;
		}

		public bool GetSuppressAll()
		{
			return this.suppressAll;
		}

		public override TObjectId GetDirectiveType()
		{
			return TObjectId.eNoERC;
		}

		public override void Accept(ISchObjectVisitor visitor)
		{
			visitor.Visit(this);
		}

		public override void SetSchData(RT_SchDataModel.ISchDataGraphicalObject newSchData)
		{
			base.SetSchData(newSchData);

			// Data of any other type leaves the orientation unchanged.
			if (this.SchData is not null)
			{
				this.Orientation = this.SchData.GetOrientation();
			}
		}

		/// <inheritdoc/>
		public override void Mirror(Point axis)
		{
			// The base call clears the mirrored flag, so mirroring shows only through the
			// orientation change made next.
			base.Mirror(axis);

			this.Orientation = CommandUtils.MirrorOrientation(this.Orientation);
		}
	}
}
