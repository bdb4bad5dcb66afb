/*
 * Holds one store purchase entry: a purchase identifier, an old and a final currency amount, and
 * an integer extra, all filled in by the constructor. Disposal releases nothing.
 */
using Kraken.Core;
using Kraken.Core.Platform;

namespace Game.Core.Classes.Store
{
	public class StoreOption : Object
	{
		public string PurchaseId;

		public Currency OldValue;
		public Currency FinalValue;

		public int Extra;

		public StoreOption(string productId, Currency oldCredit, Currency finalCredit, int extra)
		{
			PurchaseId = productId;
			OldValue = oldCredit;
			FinalValue = finalCredit;
			Extra = extra;
		}

		public override void Dispose()
		{

		}
	}
}
