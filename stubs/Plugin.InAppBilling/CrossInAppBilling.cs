// Stand-in for Plugin.InAppBilling (Google Play billing). Plain: the store knows the products it is told about and
// reports no purchases; a purchase is cancelled unless a test's own call has set what the next purchase returns.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Plugin.InAppBilling
{
    public enum ItemType
    {
        InAppPurchase
    }

    public enum PurchaseState
    {
        Purchased,
        PaymentPending
    }

    public enum PurchaseError
    {
        AlreadyOwned
    }

    public class InAppBillingProduct
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string ProductId { get; set; }
        public string LocalizedPrice { get; set; }
    }

    public class InAppBillingPurchase
    {
        public string TransactionIdentifier { get; set; }
        public string ProductId { get; set; }
        public PurchaseState State { get; set; }
        public bool? IsAcknowledged { get; set; }
    }

    public class InAppBillingPurchaseException : Exception
    {
        public PurchaseError PurchaseError { get; }
    }

    public interface IInAppBilling
    {
        Task<bool> ConnectAsync(bool enablePendingPurchases);
        Task DisconnectAsync();
        Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds);
        Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType);
        Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType);
        Task<IEnumerable<(string Id, bool Success)>> FinalizePurchaseAsync(params string[] transactionIdentifier);
    }

    public static class CrossInAppBilling
    {
        public static IInAppBilling Current { get; } = new UnpaidStore();
    }

    /// <summary>
    /// The store: no purchases exist; PurchaseAsync returns what a test set with NextPurchase (null = cancelled).
    /// </summary>
    public class UnpaidStore : IInAppBilling
    {
        public static Func<string, InAppBillingPurchase> NextPurchase { get; set; }

        public Task<bool> ConnectAsync(bool enablePendingPurchases) => Task.FromResult(true);

        public Task DisconnectAsync() => Task.CompletedTask;

        public Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds)
        {
            return Task.FromResult(productIds.Select(id => new InAppBillingProduct { ProductId = id, Name = id, Description = id, LocalizedPrice = "" }));
        }

        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType)
        {
            return Task.FromResult(Enumerable.Empty<InAppBillingPurchase>());
        }

        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType)
        {
            Func<string, InAppBillingPurchase> next = NextPurchase;
            NextPurchase = null;
            return Task.FromResult(next?.Invoke(productId));
        }

        public Task<IEnumerable<(string Id, bool Success)>> FinalizePurchaseAsync(params string[] transactionIdentifier)
        {
            return Task.FromResult(transactionIdentifier.Select(id => (id, true)));
        }
    }
}
