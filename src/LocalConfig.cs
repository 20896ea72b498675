using System;
using UnityEngine;

/// <summary>
/// Tunable game settings: the defaults below, overridden by the resources config (RESOURCE, JSON) when it ships.
/// </summary>
[Serializable]
public class LocalConfig
{
    public const string RESOURCE = "Data/local_config";
    private static LocalConfig _loaded;

    public GameSettings bestawesomegame = new GameSettings();

    [Serializable]
    public class GameSettings
    {
        public int SECOND_PACK_UNLOCK_LVL = 5;
        public string PACK10_ID = "10";
        public string PACK11_ID = "11";
        /// <summary>
        /// Levels a promo may still be shown past its maxLevel.
        /// </summary>
        public int PROMO_LVL_CHEAT = 0;
        public int BASE_FUEL_COINS_PRICE_JSON = 30;
        public string JUMP_TOKEN_PRODUCT = "jump_tokens";
        public int JUMP_TOKEN_PRODUCT_QUANTITY = 1;
        public string PROMO_ACTIONS = "Data/promo_actions";
        public string SHOP_PACKS = "Data/shop_packs";
    }

    public static LocalConfig Load()
    {
        if (_loaded != null) return _loaded;
        _loaded = new LocalConfig();
        var asset = Resources.Load<TextAsset>(RESOURCE);
        if (asset != null) JsonUtility.FromJsonOverwrite(asset.text, _loaded);
        return _loaded;
    }
}
