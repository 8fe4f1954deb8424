// Stand-in for the Unibill billing plug-in. Initialise reads the items of
// Resources/unibillInventory.json.txt and reports ready. A purchase is never paid here: it
// reports onPurchaseFailed. Only a test's own call to CompletePurchaseForTest completes one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public enum UnibillState { SUCCESS, CRITICAL_ERROR }

public class PurchasableItem
{
    public string Id { get; internal set; }
    public string name { get; internal set; }
    public override string ToString() { return Id; }
}

public class PurchaseEvent
{
    public PurchasableItem PurchasedItem { get; internal set; }
    public string Receipt { get; internal set; }
}

public static class Unibiller
{
    static List<PurchasableItem> items = new List<PurchasableItem>();
    static readonly Dictionary<string, int> purchases = new Dictionary<string, int>();

    public static event Action<UnibillState> onBillerReady;
    public static event Action<bool> onTransactionsRestored;
    public static event Action<PurchasableItem> onPurchaseCancelled, onPurchaseFailed, onPurchaseDeferred;
    public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
    public static event Action<PurchasableItem, int> onDownloadProgressedEvent;
    public static event Action<PurchasableItem, string> onDownloadFailedEvent, onDownloadCompletedEventString;

    public static void Initialise()
    {
        TextAsset inventory = Resources.Load("unibillInventory.json") as TextAsset;
        // The stub sets each item's name to its id and takes nothing else from the inventory. A
        // missing or empty inventory reports CRITICAL_ERROR.
        items = Regex.Matches(inventory == null ? "" : inventory.text, "\"id\"\\s*:\\s*\"([^\"]+)\"").Cast<Match>()
            .Select(m => new PurchasableItem { Id = m.Groups[1].Value, name = m.Groups[1].Value }).ToList();
        Console.WriteLine("[billing] ready with " + items.Count + " items");
        onBillerReady?.Invoke(items.Count > 0 ? UnibillState.SUCCESS : UnibillState.CRITICAL_ERROR);
    }

    static PurchasableItem Item(string id)
    {
        return items.FirstOrDefault(i => i.Id == id) ?? new PurchasableItem { Id = id, name = id };
    }

    public static void initiatePurchase(string id)
    {
        Console.WriteLine("[billing] purchase " + id + ": not paid");
        onPurchaseFailed?.Invoke(Item(id));
    }

    public static void CompletePurchaseForTest(string id)
    {
        PurchasableItem item = Item(id);
        purchases[id] = GetPurchaseCount(item) + 1;
        onPurchaseCompleteEvent?.Invoke(new PurchaseEvent { PurchasedItem = item, Receipt = "test-receipt-" + id });
    }

    public static void CancelPurchaseForTest(string id) { onPurchaseCancelled?.Invoke(Item(id)); }

    public static int GetPurchaseCount(PurchasableItem item)
    {
        return purchases.TryGetValue(item.Id, out int n) ? n : 0;
    }

    public static void restoreTransactions()
    {
        Console.WriteLine("[billing] restore: nothing to restore");
        // The stub reports success without asking any store, unlike Unibill, which restores from
        // the platform's purchase history.
        onTransactionsRestored?.Invoke(true);
    }
}

namespace Unibill.Impl
{
    public static class Util
    {
        public static string ReadAllText(string path) { return File.ReadAllText(path); }
    }
}
