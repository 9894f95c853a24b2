using System;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
	class EmptyLayer : ILayer, IDisposable
	{
		public SharpDX.Color Colour
		{
			get;
			set;
		}

		public bool Enabled { get; set; }

		public float Opacity { get; set; }

		public string Name => "Empty Layer";

		public int Order
		{
			get;
			set;
		}

		public void Dispose()
		{
			// Do not need to dispose anything.
		}
	}
}
