using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Shop and promo resources the bootstrap hands out: owned products, prefabs, descriptions, rewards and prices.
/// Loaded from the resources config (RESOURCE, JSON) when the project ships one; otherwise the tables are empty.
/// </summary>
public class BootstrapResources
{
    public const string RESOURCE = "Data/bootstrap_resources";

    // Product id -> whether its subscription is active (false for owned products that are not subscriptions).
    public Dictionary<string, bool> ProductsPurchasedOrSubscribed { get; } = new Dictionary<string, bool>();
    public BootstrapPrefabs Prefabs { get; } = new BootstrapPrefabs();
    public DescriptionTable PacksDescription { get; } = new DescriptionTable();
    public DescriptionTable Products { get; } = new DescriptionTable();
    public RewardTable Rewards { get; } = new RewardTable();
    public PriceTable Prices { get; } = new PriceTable();

    [Serializable]
    private class Config
    {
        public string brogueIconPromo, buyInsufficientResourceWindow, gasFirst, gasSecond, coinFirst, coinSecond, tokenFirst, tokenSecond;
        public DescriptionTable.Entry[] packsDescription = new DescriptionTable.Entry[0], products = new DescriptionTable.Entry[0];
        public RewardConfig[] rewards = new RewardConfig[0];
        public PriceTable.Entry[] prices = new PriceTable.Entry[0];
    }

    public static BootstrapResources Load()
    {
        var resources = new BootstrapResources();
        var asset = Resources.Load<TextAsset>(RESOURCE);
        var config = asset == null ? null : JsonUtility.FromJson<Config>(asset.text);
        if (config == null)
            return resources;
        GameObject Prefab(string path) => string.IsNullOrEmpty(path) ? null : Resources.Load<GameObject>(path);
        resources.Prefabs.brogueIconPromo = Prefab(config.brogueIconPromo);
        resources.Prefabs.buyInsufficientResourceWindow = Prefab(config.buyInsufficientResourceWindow);
        resources.Prefabs.tutorialResourceWindow.Gas = new PrefabPair { first = Prefab(config.gasFirst), second = Prefab(config.gasSecond) };
        resources.Prefabs.tutorialResourceWindow.Coin = new PrefabPair { first = Prefab(config.coinFirst), second = Prefab(config.coinSecond) };
        resources.Prefabs.tutorialResourceWindow.TokenPurple = new PrefabPair { first = Prefab(config.tokenFirst), second = Prefab(config.tokenSecond) };
        resources.PacksDescription.entries.AddRange(config.packsDescription);
        resources.Products.entries.AddRange(config.products);
        resources.Rewards.rewards.AddRange(config.rewards);
        resources.Prices.entries.AddRange(config.prices);
        return resources;
    }
}

public class BootstrapPrefabs
{
    public GameObject brogueIconPromo;
    public GameObject buyInsufficientResourceWindow;
    public TutorialResourceWindows tutorialResourceWindow = new TutorialResourceWindows();
}

// The tutorial variants of the resource window, a pair of prefabs for each resource.
public class TutorialResourceWindows
{
    public PrefabPair Gas = new PrefabPair();
    public PrefabPair Coin = new PrefabPair();
    public PrefabPair TokenPurple = new PrefabPair();
}

public class PrefabPair
{
    public GameObject first;
    public GameObject second;
}

public class DescriptionTable
{
    [Serializable]
    public class Entry
    {
        public string id;
        public string description;
    }

    public readonly List<Entry> entries = new List<Entry>();

    // The description of id; an id without one describes itself.
    public string GetDescription(string id) => entries.FirstOrDefault(e => e.id == id)?.description ?? id;
}

[Serializable]
public class RewardConfig
{
    public string id;
    public RewardData[] data = new RewardData[0];
}

[Serializable]
public class RewardData
{
    public string Type;
    public int Count;
}

public class RewardTable
{
    public readonly List<RewardConfig> rewards = new List<RewardConfig>();

    // The reward with this id; an unknown id gives an empty reward.
    public RewardConfig GetReward(string id) => rewards.FirstOrDefault(r => r.id == id) ?? new RewardConfig { id = id };
}

public class PriceTable
{
    [Serializable]
    public class Entry
    {
        public string productId;
        public int price;
        public int discountPrice;
    }

    public readonly List<Entry> entries = new List<Entry>();

    // The product's price (its discounted one when asked and set), or null when it has none.
    public Price GetPrice(string productId, bool withDiscount)
    {
        var entry = entries.FirstOrDefault(e => e.productId == productId);
        if (entry == null)
            return null;
        return new Price(productId, withDiscount && entry.discountPrice > 0 ? entry.discountPrice : entry.price);
    }
}
