using UnityEngine;

/// <summary>
/// The boosts bought before a run. Each kind indexes GameManager.boostData, which Player.VirtualCreate
/// reads and clears when the run starts.
/// </summary>
public class BattleItemManager : MonoBehaviour
{
	public enum ITEM_KIND
	{
		KIND_RECOVERY_HP = 0,		// +1 max HP
		KIND_LEVELUP,				// three player levels
		KIND_MAGNET,				// a 30 s magnet
		KIND_DOUBLESHOT,			// 20 s of double shot
	}
}
