/*
 * Rolls a random magic-stone upgrade for a shop slot, writes it into the linked buy button, and
 * shows the matching sprite and localized description. The second overload rolls again until the
 * result differs from a given type.
 */
using UnityEngine;

public class MagicStoneItem : MonoBehaviour {
    public BuyButton buyButton;
    public UISprite _sprite;
    public UILabel _label;
    /// <summary>
    /// Localization keys, one per upgrade type, in enum order starting at MAGIC_UPGRADE_DAMAGE.
    /// </summary>
    public string[] _descList;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public BuyButton.INGAME_ITEM ChangeItem()
    {
        // Random.Range with int arguments excludes its upper bound, hence the +1, so
        // MAGIC_UPGRADE_EXP can be drawn.
        int buyValue = Random.Range((int)BuyButton.INGAME_ITEM.MAGIC_UPGRADE_DAMAGE, (int)BuyButton.INGAME_ITEM.MAGIC_UPGRADE_EXP + 1);
        buyButton.button_type = (BuyButton.INGAME_ITEM)buyValue;
        switch (buyButton.button_type)
        {
            case BuyButton.INGAME_ITEM.MAGIC_UPGRADE_DAMAGE:
                _sprite.spriteName = "stone_damage";
                break;
            case BuyButton.INGAME_ITEM.MAGIC_UPGRADE_CRITICAL:
                _sprite.spriteName = "stone_critical";
                break;
            case BuyButton.INGAME_ITEM.MAGIC_UPGRADE_MANA:
                _sprite.spriteName = "stone_mana";
                break;
            case BuyButton.INGAME_ITEM.MAGIC_UPGRADE_MANA_RECOVERY:
                _sprite.spriteName = "stone_mana_recovery";
                break;
            case BuyButton.INGAME_ITEM.MAGIC_UPGRADE_EXP:
                _sprite.spriteName = "stone_exp";
                break;
        }
        // The key index is the offset from MAGIC_UPGRADE_DAMAGE; for example, a roll of
        // MAGIC_UPGRADE_DAMAGE reads index 0.
        _label.text = Localization.instance.Get(_descList[buyValue - (int)BuyButton.INGAME_ITEM.MAGIC_UPGRADE_DAMAGE]);
        return buyButton.button_type;
    }

    public BuyButton.INGAME_ITEM ChangeItem(BuyButton.INGAME_ITEM noType)
    {
        int buyValue = Random.Range((int)BuyButton.INGAME_ITEM.MAGIC_UPGRADE_DAMAGE, (int)BuyButton.INGAME_ITEM.MAGIC_UPGRADE_EXP + 1);
        // A noType outside the drawn range is never rolled, so in that case the first roll is
        // kept.
        while (buyValue == (int)noType)
        {
            buyValue = Random.Range((int)BuyButton.INGAME_ITEM.MAGIC_UPGRADE_DAMAGE, (int)BuyButton.INGAME_ITEM.MAGIC_UPGRADE_EXP + 1);
        }
        buyButton.button_type = (BuyButton.INGAME_ITEM)buyValue;
        switch (buyButton.button_type)
        {
            case BuyButton.INGAME_ITEM.MAGIC_UPGRADE_DAMAGE:
                _sprite.spriteName = "stone_damage";
                break;
            case BuyButton.INGAME_ITEM.MAGIC_UPGRADE_CRITICAL:
                _sprite.spriteName = "stone_critical";
                break;
            case BuyButton.INGAME_ITEM.MAGIC_UPGRADE_MANA:
                _sprite.spriteName = "stone_mana";
                break;
            case BuyButton.INGAME_ITEM.MAGIC_UPGRADE_MANA_RECOVERY:
                _sprite.spriteName = "stone_mana_recovery";
                break;
            case BuyButton.INGAME_ITEM.MAGIC_UPGRADE_EXP:
                _sprite.spriteName = "stone_exp";
                break;
        }
        _label.text = Localization.instance.Get(_descList[buyValue - (int)BuyButton.INGAME_ITEM.MAGIC_UPGRADE_DAMAGE]);
        return buyButton.button_type;
    }
}
