// Stand-in for the Kraken engine's billing (not available here); only what src/ calls.
// It gives one product per id the game asks for, and answers every purchase unpaid: the result
// comes as IAP.PurchaseFailed on a later frame. Only a test's own call to SetAnswerPaidForTests
// makes it answer paid.
using System;
using System.Collections.Generic;
using System.Linq;
using Kraken.Core.Events;

namespace Kraken.Core.Platform.IAP
{
    public static class PurchaseManager
    {
        public class Product
        {
            internal Product(string id, Currency price)
            {
                ID = id;
                Price = price;
            }

            public string ID { get; }

            /// <summary>In minor units of the store's currency.</summary>
            public Currency Price { get; }
        }

        /// <summary>How long the store takes to answer a request for product data.</summary>
        private static readonly TimeSpan _ProductDataDelay = TimeSpan.FromSeconds(1);
        private static readonly TimeSpan _PurchaseDelay = TimeSpan.FromSeconds(0.5);

        private static List<Product> _Products;
        private static TimeSpan? _RequestedAt;
        private static bool _AnswerPaid;

        internal static string LicenseKey { get; private set; }

        /// <summary>The app hands its licence key to the billing service when it starts.</summary>
        internal static void Connect(string licenseKey)
        {
            LicenseKey = licenseKey;
        }

        public static void SetAnswerPaidForTests(bool paid)
        {
            _AnswerPaid = paid;
        }

        /// <summary>Asks for the products on the first call; true once the answer has come.</summary>
        public static bool IsProductDataAvaliable(List<string> productIds)
        {
            if (_RequestedAt == null)
            {
                _RequestedAt = Runtime.Now;
                _Products = productIds.Select((id, i) => new Product(id, 99 + 100 * i)).ToList();
                EventsService.DefineEvent(Kraken.Core.Events.Defined.IAP.PurchaseSucceeded);
                EventsService.DefineEvent(Kraken.Core.Events.Defined.IAP.PurchaseFailed);
            }
            return Runtime.Now - _RequestedAt.Value >= _ProductDataDelay;
        }

        public static List<Product> GetProducts() => _Products;

        public static void PurchaseProduct(Product product)
        {
            bool paid = _AnswerPaid;
            new TimedCallback(_PurchaseDelay, () => EventsService.TriggerEvent(
                paid ? Kraken.Core.Events.Defined.IAP.PurchaseSucceeded : Kraken.Core.Events.Defined.IAP.PurchaseFailed, product));
        }

        public static void Disconnect()
        {
            _RequestedAt = null;
            _Products = null;
        }
    }
}
