/*
 * Disconnects a sheet symbol. With no blanket id, it drops every blanket link, runs
 * BlanketDisconnect for each, then disconnects the symbol's pins through the base class. With a
 * blanket id, only that blanket is detached and the pins stay connected.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands.Connectivity
{
	public class SheetSymbolDisconnect : PartBaseDisconnect
	{
		private readonly Layer2Id blanketId;

		public SheetSymbolDisconnect(Layer2Id sheetSymbolId)
			: this(sheetSymbolId, Layer2Id.Empty, Layer2Id.Empty)
		{
		}

		public SheetSymbolDisconnect(Layer2Id sheetSymbolId, Layer2Id blanketId, Layer2Id sheetEntryId)
			: base(sheetSymbolId, sheetEntryId)
		{
			this.blanketId = blanketId;
		}

		public override void Execute(ModelEditHandler editHandler)
		{
			if (editHandler.GetObject(ObjectId) is SheetSymbol sheetSymbol)
			{
				if (this.blanketId == Layer2Id.Empty)
				{
					// disconnecting sheet symbol
					var blanketIds = sheetSymbol.DisconnectBlankets();
					foreach (var blanketId in blanketIds)
					{
						new BlanketDisconnect(blanketId, Layer2Id.Empty, Layer2Id.Empty, ObjectId).Execute(editHandler);
					}

					// The base class then disconnects each connected pin of the sheet symbol,
					// after the blankets.
					base.Execute(editHandler);
				}
				else if (this.blanketId != Layer2Id.Empty)
				{
					// disconnecting blanket
					var disconnected = sheetSymbol.DisconnectBlanket(this.blanketId);
					if (disconnected)
					{
						// BlanketDisconnect runs only if the symbol actually held that blanket.
						new BlanketDisconnect(this.blanketId, Layer2Id.Empty, Layer2Id.Empty, ObjectId).Execute(editHandler);
					}
				}
			}
		}
	}
}
