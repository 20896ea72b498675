/*
 * Shows a warehouse-full pop-up and pulses it in and out while it stays active. It resolves
 * factory "0" at Awake. On Start and on each enable it re-evaluates the pop-up, unless
 * PlatformSpecific reports a factory start. A factory-built signal hides the pop-up when the built
 * id is "0" and re-evaluates it otherwise. IsWarehouseFull decides visibility and restarts
 * ShowAndFadeOut.
 */
using System.Collections;
using UnityEngine;
using Zenject;

public class WarehouseAvaliableChecker : MonoBehaviour
{
    [SerializeField]
    private GameObject _popUp;
    private CanvasGroup _canvasGroup;
    private Mining _warehouse;
    private UIGetForRewarded _uiGetForRewarded;

    private Coroutine ShowAndFadeCoroutine;

    private bool _isInBuilding;

    private const float TIME_TO_SHOW = 1;

    private const float TIME_TO_FADE = 1;

    private void Awake()
    {
        _canvasGroup = _popUp.GetComponent<CanvasGroup>();

        _uiGetForRewarded = GetComponent<UIGetForRewarded>();
        
        _warehouse = ServiceLocator.Container.Resolve<IFactoryProvider>().Get("0");
        
        if (_warehouse == null)
        {
            // When Get finds no factory "0", Add is called with that id and its result is used
            // instead.
            _warehouse = ServiceLocator.Container.Resolve<IFactoryProvider>().Add("0", "$$0x0000$$");
        }
    }

    private void Start()
    {
        _isInBuilding = PlatformSpecific.Instance.checkFactoryStart;

        if (_isInBuilding)
        {
            return;
        }
        
        IsWarehouseFull();
    }
    

    private void OnEnable()
    {
        // Subscribing here and removing in OnDisable keeps one handler for each enabled period.
        FactoryBuilderSignalContainer.OnFactoryBuilt += OnFactoryBuilt;

        _isInBuilding = PlatformSpecific.Instance.checkFactoryStart;

        if (_isInBuilding)
        {
            return;
        }
        
        IsWarehouseFull();
    }

    private void OnDisable()
    {
        FactoryBuilderSignalContainer.OnFactoryBuilt -= OnFactoryBuilt;
    }

    public void IsWarehouseFull()
    {
        
        PlayerWalletSimpleStats wallet = new PlayerWalletSimpleStats();

        var cash = _warehouse.StoredMinerals;
        
        // This is the first guess: visible once stored minerals reach capacity, e.g. 500 of 500.
        // The checks below can override it.
        _popUp.SetActive(cash >= _warehouse.Capacity);

        // && binds tighter than ||. The pop-up is hidden when the player has a balance and the
        // tutorial counter is at least 5, or the scene is not the game scene, or factory "0" has a
        // change count above 0.
        if (wallet.GetBalance() > 0 && DependentPrefs.TutorialLevelCounter >= 5 || SceneIndexes.GetCurrentId() != SceneIndexes.Controller.Game().Id() || FactoryPlayerPrefs.GetCheckingFactoryChange("0") > 0)
        {
            _popUp.SetActive(false);

            PlayerPrefs.SetInt("Factory Click Counter", 1);
        }
        else if (PlayerPrefs.GetInt("Factory Click Counter") == 0)
        {
            // Otherwise the pop-up is forced visible only while the click counter is still 0; the
            // branch above sets it to 1.
            _popUp.SetActive(true);
        }
        
        // Each call stops the running fade before starting a new one, so one fade runs at a time.
        DisableCoroutine();
        ShowAndFadeCoroutine = StartCoroutine(ShowAndFadeOut());
    }

    private void OnFactoryBuilt(string factoryId)
    {
        _isInBuilding = true;
        
        if (factoryId == "0") //если построили склад
        {
            _popUp.SetActive(false);
            
            DisableCoroutine();
        }
        else
        {
            IsWarehouseFull();
        }
    }
    
    private IEnumerator ShowAndFadeOut()
    {
        // Polls each frame until factory "0" exists, then refreshes _warehouse from the provider.
        while (ServiceLocator.Container.Resolve<IFactoryProvider>().Get("0") == null)
        {
            yield return null;
        }

        _warehouse = ServiceLocator.Container.Resolve<IFactoryProvider>().Get("0");

        _canvasGroup.alpha = 0;
        _canvasGroup.interactable = false; 

        float timer = 0;

        while (_popUp.activeInHierarchy)
        {
            while (timer <= 1)
            {
                // timer grows by elapsed seconds divided by TIME_TO_SHOW, so with 1 second the
                // fade-in takes about 60 frames at 60 fps.
                timer += Time.deltaTime / TIME_TO_SHOW;
                _canvasGroup.alpha = Mathf.Lerp(0, 1, timer);
                yield return null;
            }
            _canvasGroup.alpha = 1;
            _canvasGroup.interactable = true; 
            timer = 0;
            
            yield return new WaitForSeconds(3);
            
            while (timer <= 1)
            {
                timer += Time.deltaTime / TIME_TO_FADE;
                _canvasGroup.alpha = Mathf.Lerp(1, 0, timer);
                yield return null;
            }
            _canvasGroup.alpha = 0;
            _canvasGroup.interactable = false; 
            timer = 0;
        }
        
        yield return null;
    }

    private void DisableCoroutine()
    {
        if (ShowAndFadeCoroutine != null)
        {
            StopCoroutine(ShowAndFadeCoroutine);
        }
    }
}
