/*
 * Lists the cargo loaded in the last opened factory and offers to fill it for tokens. On enable,
 * Display waits for the injected services, builds cargo lists via GetParameters, spawns icons
 * until the loaded amount runs out and sets the price text. OnFillWarehouseButtonClick runs from
 * the button or the static CheckResources action. It either spends the tokens and fills the
 * factory or closes the window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TapticPlugin;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class WarehouseFillingWindow : WindowBase
{
    /// <summary>
    /// Starts as an empty lambda so callers can invoke it without a null check; enabled windows add
    /// their fill handler.
    /// </summary>
    public static Action CheckResources = () => { };
    
    [Inject] 
    private IFactoryProvider _factoryProvider;
    [Inject]
    private IWorldModel _worldModel;
    [Inject]
    private ITruckerStats _stats;
    [Inject]
    private IPromoManager _promoManager;
    [SerializeField]
    private GameObject _cargoIconPrefab;
    [SerializeField]
    private Transform _cargoIconsPlacement;
    [SerializeField]
    private Text _fillButtonText;
    private List<string> _cargoNames;
    private List<Sprite> _cargoSprites;
    private List<int> _cargoTotal;
    private List<int> _tokensForCargo;
    private Factory _factory;
    private int _totalTokens;
    private int _totalPrice;
    
    protected override void Init()
    {
        
    }

    private void OnEnable()
    {
        StartCoroutine(Display());
        CheckResources += OnFillWarehouseButtonClick;
    }

    private void OnDisable()
    {
        // Removing a handler that is not subscribed leaves the delegate unchanged, so removing it
        // again in OnDestroy and OnBeforeClose has no effect.
        CheckResources -= OnFillWarehouseButtonClick;
    }

    private void OnDestroy()
    {
        CheckResources -= OnFillWarehouseButtonClick;
    }

    public void OnFillWarehouseButtonClick()
    {
        // Closes instead of filling when the player lacks the tokens or the factory is already
        // full; a fill takes the tokens it is priced at.
        if (_totalTokens > _stats.StoreJumpTokens || _factory.LoadedAmount == _factory.Capacity)
        {
            _factory.StopFilling = true;
            Close();
        }
        else
        {
            _stats.StoreJumpTokens -= _totalTokens;
            // Filling sets the load straight to capacity, then calls CheckFactoryLoad and queues
            // the next window.
            _factory.LoadedAmount = _factory.Capacity;
            _factory.CheckFactoryLoad();
            GetReward();
        }
    }

    protected override void OnBeforeClose()
    {
        ClearParameters();
        CheckResources -= OnFillWarehouseButtonClick;
    }

    private IEnumerator Display()
    {
        // Polls each frame until all three injected services are set.
        while (_factoryProvider == null || _worldModel == null || _stats == null)
        {
            yield return null;
        }


        var currentStorageID = FactoryPlayerPrefs.LastOpenedFactoryID;

        var currentWorldLocation = _worldModel.GetWorldLocationData();

        _factory = _factoryProvider.Get(currentWorldLocation.id, currentStorageID);


        // The larger of the stored and loaded amounts is what the icons below split across cargo
        // types.
        var loadedAmount = Mathf.Max(_factory.StoredMinerals, _factory.LoadedAmount);

        //!Get Parameters
        var names = new List<string>();
        var sprites = new List<Sprite>();
        var total = new List<int>();
        var tokens = new List<int>();

        GetParameters(names, sprites, total, tokens);

        for (var i = 0; i < names.Count; i++)
            if (loadedAmount > 0)
            {
                // Example: loadedAmount 150 and totals [100, 80] give icons showing 100 and 50;
                // any later cargo gets no icon.
                var unloadAmount = Mathf.Min(loadedAmount, total[i]);

                loadedAmount -= unloadAmount;

                var cargoIcon = Instantiate(_cargoIconPrefab, _cargoIconsPlacement);

                cargoIcon.GetComponent<Image>().sprite = sprites[i];
                cargoIcon.GetComponentInChildren<Text>().text = $"{unloadAmount:#,0}";
            }

        // '#,0' adds group separators, e.g. 12345 shows as 12,345 in an English culture.
        _fillButtonText.text = $"Fill up for {_totalTokens:#,0}";
        _cargoNames = names;
        _cargoSprites = sprites;
        _cargoTotal = total;
        _tokensForCargo = tokens;
    }

    private void GetParameters(List<string> cargoNames, List<Sprite> cargoSprites, List<int> cargoTotal,
        List<int> tokensForCargo)
    {
        _totalTokens = 0;
        _totalPrice = 0;

        var storedMinerals = _factory.StoredMinerals;

        var minerals = _factory.Minerals;

        for (var i = 0; i < minerals.Length; i++)
        {
            var mineral = minerals[i];

            var data = mineral.mineralData;

            // A mineral counts only if its amount is below the remaining stored total. E.g. stored
            // 100 and amounts [40, 70] count 40, then skip 70 because 60 is not above it.
            if (storedMinerals > mineral.amount)
            {
                var unloadAmount = mineral.amount;

                storedMinerals -= unloadAmount;

                if (unloadAmount > 0)
                {
                    cargoNames.Add(data.cargoName);
                    cargoSprites.Add(data.iconCargo);
                    cargoTotal.Add(unloadAmount);
                    // Each cargo's token cost comes from converting its store product's local
                    // price, together with its coin price, through CurrencyLocalizer; the costs
                    // sum into _totalTokens.
                    var priceLocalCurrency = StoreManager.Instance.GetProductPrice(data.storeID);

                    var localToHardSuccess = CurrencyLocalizer.LocalService.TryConvertToHardCurrencyWithMargin(
                        priceLocalCurrency, data.coinPrice, out var amountTokens
                    );

                    _totalTokens += amountTokens;

                    tokensForCargo.Add(amountTokens);
                }
                else
                {
                    // A counted amount of 0 or less ends the scan.
                    break;
                }
            }
        }
    }

    private void GetReward()
    {
        // Names the window to open next rather than granting anything directly.
        WindowManager.Instance.NextWindowIs = "Guide 1";
    }

    private void ClearParameters()
    {
        _cargoNames = new List<string>();
        _cargoSprites = new List<Sprite>();
        _cargoTotal = new List<int>();
        _tokensForCargo = new List<int>();
    }
}
