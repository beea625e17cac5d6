// Stand-in for the NGUI classes that the scripts use: widgets that keep their state (there is no
// renderer here) and the inventory example's items, databases, equipment, storage and slots.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public float fillAmount = 1;
}

public class UIInput : MonoBehaviour
{
    public string value = "";
}

public static class NGUITools
{
    /// <summary>From min to max, both included.</summary>
    public static int RandomRange(int min, int max)
    {
        return min >= max ? min : Random.Range(min, max + 1);
    }
}

public class InvBaseItem
{
    public enum Slot { None, Weapon, Shield, Head, Body }

    public int id;
    public string name;
    public Slot slot;
    public int minItemLevel = 1, maxItemLevel = 1;
    /// <summary>The prefab shown at the wearer's attachment point.</summary>
    public GameObject attachment;
}

public class InvGameItem
{
    public enum Quality { Broken, Worn, Sturdy, Fine, Superior, Legendary, _LastDoNotUse }

    public readonly int id;
    public readonly InvBaseItem baseItem;
    public Quality quality = Quality.Sturdy;
    public int itemLevel = 1;

    public InvGameItem(int id, InvBaseItem baseItem) { this.id = id; this.baseItem = baseItem; }

    public override string ToString() { return quality + " " + baseItem.name + " (level " + itemLevel + ")"; }
}

/// <summary>A database of items; every enabled one is in list.</summary>
public class InvDatabase : MonoBehaviour
{
    public static readonly List<InvDatabase> list = new List<InvDatabase>();
    public List<InvBaseItem> items = new List<InvBaseItem>();

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    public static InvBaseItem FindByID(int id)
    {
        return list.SelectMany(db => db.items).FirstOrDefault(item => item.id == id);
    }
}

/// <summary>What a character wears, one item a slot, shown at its attachment points.</summary>
public class InvEquipment : MonoBehaviour
{
    readonly Dictionary<InvBaseItem.Slot, InvGameItem> items = new Dictionary<InvBaseItem.Slot, InvGameItem>();

    public InvGameItem Equip(InvGameItem item) { return Replace(item.baseItem.slot, item); }

    /// <summary>Puts the item into the slot and gives back what was there, or gives back an item that doesn't fit it.</summary>
    public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
    {
        if (item != null && item.baseItem.slot != slot) return item;
        InvGameItem previous = GetItem(slot);
        items[slot] = item;
        foreach (InvAttachmentPoint point in gameObject.Hierarchy().SelectMany(o => o.GetComponents(typeof(InvAttachmentPoint))))
            if (point.slot == slot) point.Attach(item == null ? null : item.baseItem.attachment);
        return previous;
    }

    public InvGameItem GetItem(InvBaseItem.Slot slot) { return items.TryGetValue(slot, out InvGameItem item) ? item : null; }
}

public class UIItemStorage : MonoBehaviour
{
    public int maxItemCount = 8;
    readonly Dictionary<int, InvGameItem> items = new Dictionary<int, InvGameItem>();

    public InvGameItem GetItem(int slot) { return items.TryGetValue(slot, out InvGameItem item) ? item : null; }

    public InvGameItem Replace(int slot, InvGameItem item)
    {
        if (slot < 0 || slot >= maxItemCount) return item;
        InvGameItem previous = GetItem(slot);
        items[slot] = item;
        return previous;
    }
}

/// <summary>A slot that shows an item; a click swaps it with the item held on the cursor.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
    static InvGameItem cursorItem;

    protected abstract InvGameItem observedItem { get; }
    protected abstract InvGameItem Replace(InvGameItem item);

    public string label { get { return observedItem == null ? "" : observedItem.ToString(); } }

    void OnClick() { cursorItem = Replace(cursorItem); }
}
