using UnityEngine;

/// <summary>
/// Very simplified example of how it's possible to implement slots that get their contents streamed from storage.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	/// <summary>
	/// Index into the storage. It defaults to the first slot.
	/// </summary>
	public int slot = 0;

	/// <summary>
	/// Item observed by this slot.
	/// </summary>

	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	/// <summary>
	/// Get or set an item to or from the slot.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without storage the item is returned unchanged, so the caller keeps it.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
