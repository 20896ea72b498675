/*
 * Runs the tyre shop screen. SelectTire stores the chosen TireFrictions. If WheelStats does not
 * hold it, SelectTire fills the buy panel; otherwise it applies the tire through
 * HomeMenuController and returns to the main menu. ByTire and SetTire mark the tire owned in
 * Game.Data, put its sprite on every Wheel under the Wheels object and save, so SelectTire must
 * run first. Services arrive by Zenject injection, and PlayerPrefs flags record the first opening
 * of the disc and tire menus.
 */
using UnityEngine;
using Zenject;

public class WheelMenu : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs keys; 0 or a missing key means that menu has not been opened yet.
    /// </summary>
    private const string DISC_MENU_OPENED = "discMenuWasOpened";
    private const string TIRE_MENU_OPENED = "tireMenuWasOpened";

    [Inject] private ITruckerStats _stats;
    [Inject] private IPromoManager _promoManager;
    [Inject] private IAudioManager _audioManager;
    [Inject] private IAds _ads;
    [Inject] private INetworkManager _network;
    [Inject] private IWindowManager _windowManager;

    public GameObject[] wheels;

    public GameObject wheelMenuIndicator;
    public GameObject tireMenuIndicator;
    public GameObject discMenuIndicator;

    public Transform tireByConfirmPanel;

    private TireFrictions curTireFriction;

    private Game _game;

    private void Awake()
    {
        _game = FindObjectOfType<Game>();
    }

    public void SelectTire(TireFrictions tireFrictions)
    {
        curTireFriction = tireFrictions;
        if (!IsTireObtained(curTireFriction.tireFrictions))
        {
            tireByConfirmPanel.gameObject.SetActive(true);
            tireByConfirmPanel.Find("Shower").GetComponent<SpriteRenderer>().sprite = curTireFriction.tireSprite;
            tireByConfirmPanel.Find("MoneyCost").GetComponent<UnityEngine.UI.Text>().text = curTireFriction.price.ToString() + "$";
            tireByConfirmPanel.Find("AdCost").GetComponent<UnityEngine.UI.Text>().text = curTireFriction.tireAdCost.ToString();
        }
        else
        {
            SelectTire curSelectTire = FindObjectOfType<HomeMenuController>().GetCurSelectTire(this);
            curSelectTire.curTireToChoose = curTireFriction;
            curSelectTire.TireApply();
            _windowManager.Show(WindowType.MAIN_MENU);
        }
    }

    public void OpenWheelMenu()
    {
        wheelMenuIndicator.SetActive(false);
    }

    bool IsTireObtained(string tireID)
    {
        return _stats.Get<WheelStats>().IsWheelObtained(tireID);
    }

    public void ByTire()
    {
        Wheel[] wls = GameObject.Find("Wheels").GetComponentsInChildren<Wheel>();
        // When SpendMoney returns false and a rewarded ad is ready, the ad's reward calls
        // BuyForWatchAD; with no ad ready nothing is granted. The tire list refreshes on every
        // path, before any ad ends.
        if (_stats.Get<MoneyStat>().SpendMoney(curTireFriction.price))
        {
            _game.Data.Set(curTireFriction.tireFrictions, true);

            foreach (var wheel in wls)
            {
                wheel.SetWheelAndDiskSprite(true, curTireFriction.tireSprite);
            }

            _stats.SaveGame(null);
        }
        else
        {
            if(_ads.IsRewardReady())
                _ads.ShowRewarded(BuyForWatchAD, null);

        }
        FindObjectOfType<HomeMenuController>().ActivateTireList();
    }

    public void DiscMenuOpened()
    {
        discMenuIndicator.SetActive(false);
    }
    
    public bool IsFirstTimeDiscMenuOpenining()
    {
        // Checking also sets the flag, so this returns true only on the first call for the stored
        // PlayerPrefs, and false afterwards.
        if (PlayerPrefs.GetInt(DISC_MENU_OPENED, 0) == 0)
        {
            PlayerPrefs.SetInt(DISC_MENU_OPENED, 1);
            return true;
        }
        return false;
    }

    public void TireMenuOpened()
    {
        tireMenuIndicator.SetActive(false);
    }

    public bool IsFirstTimeTireMenuOpenining()
    {
        // Same one-shot check as the disc menu, under its own key.
        if (PlayerPrefs.GetInt(TIRE_MENU_OPENED, 0) == 0)
        {
            PlayerPrefs.SetInt(TIRE_MENU_OPENED, 1);
            return true;
        }
        return false;
    }

    public bool WasWheelMenuBeenShowCompletely()
    {
        return _network.Get<IFirebase>().WasWheelMenuBeenShowCompletely();
    }

    public void BuyForWatchAD()
    {
        GiveTire();
        _ads.HideBanner();
    }

    private void GiveTire()
    {
        // The panel comes from whichever WheelMenu FindObjectOfType returns, while the Ok label
        // below uses this instance's panel.
        GameObject tireByConfirmPanel = FindObjectOfType<WheelMenu>().tireByConfirmPanel.gameObject;
        tireByConfirmPanel.SetActive(true);
        tireByConfirmPanel.transform.Find("PopupText").GetComponent<UnityEngine.UI.Text>().text = Localization.GetTranslation("PopUpGetReward");
        // Pressing Ok runs SetTire, which grants the tire without spending money.
        tireByConfirmPanel.transform.Find("Ok").GetComponent<AudioUIButton>().onClick += () => SetTire();

        this.tireByConfirmPanel.Find("Ok/Mask/Text").GetComponent<UnityEngine.UI.Text>().text = Localization.GetTranslation("BonusAdUsed");

    }

    public void SetTire()
    {
        // Shows a cost of 0$, then takes the same owned, sprite and save steps as a paid ByTire.
        this.tireByConfirmPanel.Find("MoneyCost").GetComponent<UnityEngine.UI.Text>().text = 0.ToString() + "$";

        Wheel[] wls = GameObject.Find("Wheels").GetComponentsInChildren<Wheel>();
        _game.Data.Set(curTireFriction.tireFrictions, true);

        foreach (var wheel in wls)
        {
            wheel.SetWheelAndDiskSprite(true, curTireFriction.tireSprite);
        }

        _stats.SaveGame(null);
        FindObjectOfType<HomeMenuController>().ActivateTireList();
    }

}
