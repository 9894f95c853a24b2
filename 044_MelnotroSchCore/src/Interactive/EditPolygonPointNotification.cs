/*
 * An edit notification for one polygon vertex: it keeps a phantom polygon, the vertex index and a
 * reversed flag, and returns each as stored.
 */
using SCHInterfaces;

namespace Melnotro.Sch.Core.Interactive
{
	public class EditPolygonPointNotification : EditObjectNotification, IEditPolygonPointNotification
	{
		private readonly IPolygon originalPolygon;
		private readonly IPolygon polygonPhantom;
		private readonly int vertexIndex;
		private readonly bool isReversed;

		/// <summary>
		/// The original polygon also serves as the base notification's graphical object, so both
		/// getters return it.
		/// </summary>
		public EditPolygonPointNotification(int code, IPolygon originalPolygon, IPolygon polygonPhantom, int vertexIndex, bool isReversed) : base(code, originalPolygon)
		{
			this.originalPolygon = originalPolygon;
			this.polygonPhantom = polygonPhantom;
			this.vertexIndex = vertexIndex;
			this.isReversed = isReversed;
		}

		public bool GetState_IsReversed()
		{
			return isReversed;
		}

		public IPolygon GetState_OriginalPolygon()
		{
			return originalPolygon;
		}

		public IPolygon GetState_PolygonPhantom()
		{
			return polygonPhantom;
		}

		public int GetState_VertexIndex()
		{
			return vertexIndex;
		}
	}
}
