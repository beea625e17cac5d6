using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sample script showing how easy it is to implement a weapon store system.
/// Attach to a button that has a BoxCollider on it. Make sure to attach the UIEquipment script to it.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;
		// Only the first database is drawn from, and indexing it throws if there is none.
		List<InvBaseItem> items = InvDatabase.list[0].items;
		if (items.Count == 0) return;
		const int maxQuality = (int)InvGameItem.Quality._LastDoNotUse;

		int index = Random.Range(0, items.Count);
		InvBaseItem bs = items[index];
		// The list index is passed where EquipItems passes a database ID.
		InvGameItem gi = new InvGameItem(index, bs);
		gi.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
		gi.itemLevel = NGUITools.RandomRange(bs.minItemLevel, bs.maxItemLevel);
		equipment.Equip(gi);
	}
}
