/*
 * Checks the Equipment scene: the items listed at start are worn as clones under their slot
 * points, clicks on slots move an item through the cursor, and the random button and Replace put
 * an item only where its own slot is.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EquipmentTests
{
    /// <summary>
    /// Gives the names of the point's direct children, which are the models worn there.
    /// </summary>
    static string[] Worn(string point) { return Scene.Find(point).transform.children.Select(c => c.gameObject.name).ToArray(); }

    [Fact]
    public void ListedItemsAreWornAndSlotsSwapThemThroughTheCursor()
    {
        Scene scene = new Scene("Equipment");
        Assert.Equal(new[] { "Sword(Clone)" }, Worn("WeaponPoint"));
        Assert.Equal(new[] { "Shield(Clone)" }, Worn("ShieldPoint"));
        // An unknown item ID is logged, and the other items are still worn.
        Assert.Contains("Can't resolve the item ID of 99", scene.Log);
        // EquipItems is no longer found on Character once the scene has started.
        Assert.Null(Scene.Get<EquipItems>("Character"));
        InvEquipment equipment = Scene.Get<InvEquipment>("Character");
        InvGameItem sword = equipment.GetItem(InvBaseItem.Slot.Weapon);
        // InRange includes both ends, so the level may be 1 to 5.
        Assert.InRange(sword.itemLevel, 1, 5);

        // Clicking the equipment slot lifts the sword: the model leaves the weapon point and the
        // slot label goes empty. Clicking the storage slot then drops it there.
        scene.Run("click EquipmentSlot");
        Assert.Empty(Worn("WeaponPoint"));
        Assert.Equal("", Scene.Get<UIEquipmentSlot>("EquipmentSlot").label);
        scene.Run("click StorageSlot");
        Assert.Equal(sword.ToString(), Scene.Get<UIStorageSlot>("StorageSlot").label);
    }

    [Fact]
    public void RandomItemIsWornAtItsSlotsPoint()
    {
        new Scene("Equipment").Run("click RandomButton");
        InvEquipment equipment = Scene.Get<InvEquipment>("Character");
        foreach (string point in new[] { "Weapon", "Shield", "Head" })
        {
            // The point's name is the slot's enum name, so "Weapon" gives Slot.Weapon and
            // "WeaponPoint".
            InvGameItem item = equipment.GetItem((InvBaseItem.Slot)System.Enum.Parse(typeof(InvBaseItem.Slot), point));
            // An empty slot must leave nothing worn at its point.
            Assert.Equal(item == null ? new string[0] : new[] { item.baseItem.name + "(Clone)" }, Worn(point + "Point"));
        }
    }

    [Fact]
    public void ItemGoesOnlyIntoItsOwnSlot()
    {
        new Scene("Equipment");
        InvEquipment equipment = Scene.Get<InvEquipment>("Character");
        InvGameItem sword = equipment.GetItem(InvBaseItem.Slot.Weapon);
        // A weapon offered to the head slot comes back as the same item, and the head stays empty.
        Assert.Same(sword, equipment.Replace(InvBaseItem.Slot.Head, sword));
        Assert.Null(equipment.GetItem(InvBaseItem.Slot.Head));
        Assert.Empty(Worn("HeadPoint"));
    }
}
