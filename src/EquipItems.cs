using UnityEngine;

/// <summary>
/// Attach this script to an item database (must be its child game object).
/// If the item slot is not empty, the component will equip it.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			// Random.Range with int bounds excludes the maximum, so the _LastDoNotUse marker is
			// never rolled as a quality.
			const int maxQuality = (int)InvGameItem.Quality._LastDoNotUse;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem bs = InvDatabase.FindByID(id);

				if (bs != null)
				{
					InvGameItem gi = new InvGameItem(id, bs);
					gi.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
					gi.itemLevel = NGUITools.RandomRange(bs.minItemLevel, bs.maxItemLevel);
					eq.Equip(gi);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		// Removes only this component, so the items are equipped once per object and never again.
		Destroy(this);
	}
}
