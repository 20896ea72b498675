/*
 * Runs the garage and driving interface for the current vehicle. Start subscribes to global
 * messages, model changes, subscription changes and car purchases, fills the money, jump-token and
 * settings controls, and wires the upgrade price buttons. Each frame Update moves the dashboard
 * needles from curCarControl and, outside the scene named "Menu", keeps a self-rescheduling heat
 * coroutine alive. Garage actions (upgrades, paint, disks, suspension, car and trailer purchase
 * and cycling) go through the shared stats, the world model and SaveLoad keys built from the car's
 * name. Many methods read curCarControl, so SetCar must supply a car before they run, and
 * _browsedCar and _switchedTrailer carry the unbought car and the trailer on show between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using Zenject;
using com.dalrenia.utils;
using com.telrovex.debug;

/// <summary>
/// Класс, отвечающий за всё, что связано с элементами UI и не только
/// </summary>
public partial class UI : MonoBehaviour
{
    /// <summary>
    /// Zenject fills these [Inject] fields; Start, OnDestroy and the handlers read them as already
    /// set.
    /// </summary>
    [Inject] private ITruckerStats _stats;
    [Inject] private ILocalizationLoader _localizationLoader;
    [Inject] private IWindowManager _windowManager;
    [Inject] private IPromoManager _promoManager;
    [Inject] private IGlobalMessages _globalMessages;
    [Inject] private IWorldModel _worldModel;
    [Inject] private IAudioManager _audioManager;
    [Inject] private ISubscriptionManager _subscriptionManager;
    [Inject] private IBootstrapManager _bootstrap;
    [Inject] private ILocalizationProvider _localization;
    [Inject] private IAds _ads;

    /// <summary>
    /// Scene references assigned in the inspector; gameUI is the in-game layer that EnableGameUI
    /// and exitGarage switch on.
    /// </summary>
    [SerializeField] private GameObject _uiWrapper;
    [SerializeField] private GameObject gameUI;
    [SerializeField] private GameObject _overlayUIWrapper;
    /// <summary>
    /// Hidden whenever the token count UpdateJumpTokenText computes is zero or less, shown with the
    /// number otherwise.
    /// </summary>
    [SerializeField] private Text _jumpTokenText;

    /// <summary>
    /// Level caps that ByUpgrade and GetCurCarUpgradeLvls compare against; a car's upgrade reaching
    /// the active cap shows "MAX" and its button is disabled.
    /// </summary>
    private const int DEFAULT_MAX_CAR_UPGRADES = 10;
    private const int SUBSCRIPTION_MAX_CAR_UPGRADES = 15;

    public GameObject UiWrapper => _uiWrapper;
    public GameObject OverlayUIWrapper => _overlayUIWrapper;


    public Slider BwheelSusLevelSlider;// слайдер настроек заднего колеса-уровень упругости
    public Slider wheelFreguencySlider;// слайдер настроек заднего колеса - частота колебаний (скорость их затухания)
    public Slider wheelDampingRatioSlider;// слайдер настроек заднего колеса - интенсивность колебаний
    public Slider FwheelSusLevelSlider;// слайдер настроек переднего колеса - уровень упругости

    public Slider gearSlider;//тумблер переключения передач
    public Text gearText;//текст выбранной передачи
    public Text moneyText;//текст с количеством денег
    public Text fps;//кол-во кадров в секунду
    public GameObject trailerByButton;//кнопка "купить прицеп"
    public GameObject trailerSelectButton;//кнопка предварительного осмотра прицепа
    public GameObject carAndTrailerByButtonForConfirmPanel;//кнопка покупки из панели подтверждения покупки
    public GameObject carByButton;//кнопка "купить машину"
    public GameObject wheelAndDiskByButton;//кнопка "купить шику и диски"
    public GameObject menuButtons;//кнопки обвеса тачки
    public GameObject thisCarDescription;//кнопка "об этой машине"
    public GameObject confirmPanel;//панель, подтверждающая покупку
    public GameObject speedometrEven;//кружок с обычным спидометром
    public GameObject speedometrUneven;//кружок со спидометром неравномерной шкалы
    public GameObject wheelDriveButtonOn; //кнопка постоянного полного привода (включен - копка "включить", так как полный привод выключен)
    public GameObject wheelDriveButtonOff; //кнопка постоянного полного привода (выключен - кнопка "выключить", так как полный привод включен)
    public GameObject bodyButtonUp; //кнопки запуска анимаций поднятия/опускания самосвалов
    public GameObject bodyButtonDown; //кнопки запуска анимаций поднятия/опускания самосвалов
    public Transform tahometrArrow;//стрелочка тахометра
    public Transform speedometrArrow;//стрелочка спидометра
    public Transform fuelArrow;//стрелочка бака
    public Transform heatArrow;//стрелочка температуры двигателя
    public GameObject ABSOn;//кнопка включения ABS
    public GameObject ABSOff;//кнопка выключения ABS
    public GameObject[] carsDescriptions;//описания машин
    /// <summary>
    /// Indexed 0 to 8 in the upgrade order that starts at upgradeSpeed and ends at upgradeFuel; the
    /// loops here read nine entries, so the array needs at least nine.
    /// </summary>
    public Text[] LvlTexts;//текст кол-ва уровней улучшений в меню авторесурса
    /// <summary>
    /// Start adds one click listener per element, mapping index em to the upgrade em steps after
    /// upgradeSpeed, so the button order must follow that enum order.
    /// </summary>
    public Button[] LvlPriceButtons;//кнопки с ценой улучшений в меню авторесурса
    public GameObject overMassOn;//информационный текст о превышении допустимого веса
    public GameObject overMassOff;//информационный текст об отсутсвии превышения допустимого весаъ
    public GameObject FuelPanel;//панель с кнопкой дозаправки
    public GameObject motorBrokenPanel;//панель с кнопками починки мотора
    public GameObject motorRepairPanelInGarage;//панель с кнопками починки мотора при вхождении в гараж
    public GameObject buttonPlay;//кнопка "играть"
    public GameObject upgradeButtons;//панель с кнопками апгрейдов харатеристик автомобиля
    public GameObject motorBrokenRepaireMoneyButton;//кнопка "оплатите стоимость ремонта"
    public GameObject motorBrokenRepaireADSButton;//кнопка "просмотрите рекламу, чтобы починить бесплатно"
    public GameObject motorBrokenRepaireMoneyButtonInGarage;//кнопка "оплатите стоимость ремонта"
    public GameObject motorBrokenRepaireADSButtonInGarage;//кнопка "просмотрите рекламу, чтобы починить бесплатно"
    public Text motorRepairTimer;//таймер-кнопка-экран ожидания ремонта мотора
    /// <summary>
    /// HeatControl enables this lamp while heat is 0.8 or more.
    /// </summary>
    public Image heatLamp;//лампочка перегрева
    /// <summary>
    /// Written by SetCurMass as the car's mass plus the summed cargo.
    /// </summary>
    public Text curMass;//текущая масса
    public Text maxMass;//максимальная масса

    /// <summary>
    /// Slider values are divided by 200 to get the volume, so a value of 200 gives 1.0 and 100
    /// gives 0.5.
    /// </summary>
    public Slider engineVolume;//слайдер громкости двигателя
    public Slider musicVolume;//слайдер громкости музыки
    /// <summary>
    /// GetSettingsSave switches one toggle of each pair on from the saved settings.
    /// </summary>
    public Toggle FPS30;//тумблер переключения на 30 кадров в секунду
    public Toggle FPS60;//тумблер переключения на 60 кадров в секунду
    public Toggle dayOn;//тумблер включения дневного режима
    public Toggle dayOff;//тумблер выключения дневного режима
    /// <summary>
    /// Start makes it show the garage-customize rewarded ad; EnterAndExitWheelAndDiskMenu shows it
    /// only inside the disk menu.
    /// </summary>
    public Button BuyDiskForADS;//кнопка покупки дисков за видосик
    public Text colorPriceText;//текст цены окраса

    public GameObject massPanel;//панель с отображением массы


    /// <summary>
    /// Their values go straight into a Color, so each is read on Unity's 0..1 channel scale.
    /// </summary>
    public Slider colorR;//красный цвет в сэмплере
    public Slider colorG;//зелёный цвет в сэмплере
    public Slider colorB;//синий цвет в сэмплере

    /// <summary>
    /// StopButton hides this trigger's object when nobody is driving.
    /// </summary>
    public EventTrigger throttleButtonTrigger;//кнопка газа

    [SerializeField] private BonusPanel bonusPanel;

    /// <summary>
    /// Set only through SetCar; most garage and dashboard methods dereference it without a check,
    /// SetRpmAndSpeed and HeatControl being the guarded ones.
    /// </summary>
    private CarControl curCarControl;
    /// <summary>
    /// Found by Play; code that reads it, including the upgrade button listeners at click time,
    /// relies on Play having run first.
    /// </summary>
    private Game _game;
    /// <summary>
    /// Gear label text: "1" to "6" in manual mode, "A" in automatic.
    /// </summary>
    private string wv;
    /// <summary>
    /// Speed as a ratio of the car's maximum, rounded to two decimals and floored at 0 by
    /// SetRpmAndSpeed.
    /// </summary>
    private float speed;
    /// <summary>
    /// Set to 1 by AutoDriveBreakButton.
    /// </summary>
    public int powerDrive;
    /// <summary>
    /// True after AutoDriveBreakButton, false after a manual gear is picked.
    /// </summary>
    bool AutoOrManual;
    /// <summary>
    /// True once automatic drive is engaged on a car that is not Dead; StopButton sets it back to
    /// false.
    /// </summary>
    public bool play = false;
    /// <summary>
    /// Holds the id of the last car bought; exitGarage resets it to an empty string.
    /// </summary>
    public string LastSelectedObtainedCarID { get; private set; }
    /// <summary>
    /// Kept in 0..1 by HeatControl's clamp; it positions the heat needle and lights the lamp.
    /// </summary>
    public float heat = 0f;
    /// <summary>
    /// Either 1 or 0 from MaxPower; StopButton resets it to 0.
    /// </summary>
    public float maxPowerUi;
    /// <summary>
    /// The up to three loaded bodies whose cargo SetCurMass sums; the second and third may be null.
    /// </summary>
    public BodyControl bodyControlMain;
    public BodyControl bodyControlSecond;
    public BodyControl bodyControlThird;
    /// <summary>
    /// Recomputed from zero on every SetCurMass call.
    /// </summary>
    public float tempCurMass;

    /// <summary>
    /// Non-null once the first heat loop starts, since each run stores its successor here; Update
    /// tests it so only one loop is started.
    /// </summary>
    private Coroutine heatControlCoroutine;
    /// <summary>
    /// The running money label routine, kept so a new Money call can stop it before starting
    /// another.
    /// </summary>
    IEnumerator setMoney;

    private Color tempColor;
    public CarControl CurrentCarControl => curCarControl;


    /// <summary>
    /// Кнопка "Играть"
    /// </summary>
    public void Play()
    {
        // The Game is looked up in the scene on each call.
        _game = GameObject.FindObjectOfType<Game>();
        _game.MenuEnabled = false;
        // The saved name must match an entry in AllCarControls; that car is then activated as
        // bought.
        if (PlayerPrefs.HasKey(Game.CUR_CAR_KEY))
            ActivateCar(_game.AllCarControls.Find(c => c.name == PlayerPrefs.GetString(Game.CUR_CAR_KEY)).gameObject, true);

        // Zero means the comeback timer was never set, so it is stamped once with the current Unix
        // time from the loader; the cast needs the injected loader to be a LocalizationLoader.
        if (_stats.ComebackTimerUTC == 0)
        {
            _stats.ComebackTimerUTC = (_localizationLoader as LocalizationLoader).UnixTime;
        }
    }

    /// <summary>
    /// Subscribes before filling the labels so later changes reach them; the FPS readout coroutine
    /// also starts here.
    /// </summary>
    private void Start()
    {
        _globalMessages.OnMessage += OnGlobalMessage;
        _worldModel.OnModelChanged += OnModelChanged;
        _subscriptionManager.ActiveSubscriptionsChanged += UpdateJumpTokenText;
        // The purchase callback receives the bought car's id, handled in OnCarPurchased.
        _stats.SubscribePurchasedCar(OnCarPurchased);
        moneyText.text = _stats.Money.ToString();
        UpdateJumpTokenText();
        GetSettingsSave();
        // Runs the frame-rate readout for its first 400 frames before the saved target frame rate
        // applies.
        StartCoroutine(FPS());
        // Each price button buys its upgrade (upgradeSpeed first) at the price of the car's level, when the
        // balance covers it.
        for (int em = 0; em < LvlPriceButtons.Length; em++)
        {
            // Enum arithmetic on a per-iteration local, so each closure keeps its own upgrade
            // instead of the final loop value.
            Game.Upgrade upgrade = Game.Upgrade.upgradeSpeed + em;
            LvlPriceButtons[em].onClick.AddListener(() =>
            {
                // The price is worked out at click time from the car's current level, so it
                // follows each purchase; with too little money the click does nothing.
                int price = upgrade.GetUpgradePrice(_game.curCarData.Lvl(upgrade));
                if (_stats.Money >= price)
                    ByUpgrade(upgrade, price);
            });
        }
        // ADS is looked up in the scene on each click.
        BuyDiskForADS.onClick.AddListener(() => FindObjectOfType<ADS>().ShowAd(RewardedAdsPlacement.AdsGarageCustomize));
    }

    private void OnDestroy()
    {
        // Pairs with the subscriptions made in Start so the destroyed component receives no more
        // calls.
        _globalMessages.OnMessage -= OnGlobalMessage;
        _worldModel.OnModelChanged -= OnModelChanged;
        _subscriptionManager.ActiveSubscriptionsChanged -= UpdateJumpTokenText;
    }

    /// <summary>
    /// Records the id, then switches to the car only when it is the unbought one on show.
    /// </summary>
    private void OnCarPurchased(string carID)
    {
        LastSelectedObtainedCarID = carID;
        // The car on show was bought: it becomes the current one.
        if (_browsedCar != null && _browsedCar.name == carID)
        {
            // ActivateCar with true clears _browsedCar before the bought-car layout is applied.
            ActivateCar(_browsedCar, true);
            SwitchUIWhenCarBought();
        }
    }

    private void OnGlobalMessage(CommandModel command)
    {
        // Only the promo jump-token message matters here; any other command is ignored.
        if (command.Name != GlobalMessages.ADD_PROMO_JUMP_TOKEN)
            return;

        UpdateJumpTokenText();
    }

    /// <summary>
    /// The bool argument is not used in the count; it lets the method serve directly as the
    /// ActiveSubscriptionsChanged handler.
    /// </summary>
    private void UpdateJumpTokenText(bool param = true)
    {
        // Store tokens always count and main tokens are added only with an active subscription:
        // with 2 store and 3 main tokens the label reads 5 when subscribed and 2 otherwise.
        var tokens = _stats.StoreJumpTokens;
        if (_subscriptionManager.IsSubscriptionActive())
            tokens += _stats.MainJumpTokens;

        if (tokens > 0)
        {
            _jumpTokenText.gameObject.SetActive(true);
            _jumpTokenText.text = tokens.ToString();
        }
        else
        {
            _jumpTokenText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Waits half a second, then leaves the garage with exitGarage's default sendStat.
    /// </summary>
    private async Task delayExitGarage()
    {
        await Task.Delay(TimeSpan.FromSeconds(0.5f));
        exitGarage();
    }

    /// <summary>
    /// Only jump-token and coin changes refresh a label; other change types are ignored.
    /// </summary>
    private void OnModelChanged(ModelChangeType type)
    {
        if (type == ModelChangeType.JumpTokens)
            UpdateJumpTokenText();
        else if (type == ModelChangeType.Coins)
            moneyText.text = _stats.Money.ToString();
    }

    /// <summary>
    /// The needles update every frame, in the menu too; SetRpmAndSpeed returns at once when no car
    /// is set.
    /// </summary>
    private void Update()
    {
        SetRpmAndSpeed();
        // The active scene's name is compared each frame; in the scene named "Menu" the heat loop
        // is never started.
        if (SceneManager.GetActiveScene().name == "Menu")
            return;
        if (heatControlCoroutine == null)
            heatControlCoroutine = StartCoroutine(HeatControl());
    }

    public void EnableGameUI(bool enable)
    {
        gameUI.SetActive(enable);
    }

    /// <summary>
    /// Pushes the car's suspension values to the sliders and then to the wheels. With
    /// wheelModification Off both height sliders show wheelSusHigh / 250 (200 gives 0.8); otherwise
    /// they show the stored levels, with frequency and damping divided by 5 (4 gives 0.8).
    /// </summary>
    public void SetWheelSimulate()
    {
        if (curCarControl.wheelModification == CarControl.WheelModification.Off)
        {
            BwheelSusLevelSlider.value = curCarControl.wheelSusHigh / 250f;
            FwheelSusLevelSlider.value = curCarControl.wheelSusHigh / 250f;
        }
        else
        {
            BwheelSusLevelSlider.value = curCarControl.BwheelSusLevel;
            wheelFreguencySlider.value = curCarControl.wheelFreqESPS / 5;
            wheelDampingRatioSlider.value = curCarControl.wheelDampingRatioESPS / 5;
            FwheelSusLevelSlider.value = curCarControl.FwheelSusLevel;
        }
        // The wheels get the car's values, not the slider values, whichever branch filled the
        // sliders.
        curCarControl.wheelControl.SetWheelsSuspensions(curCarControl.wheelDampingRatioESPS, curCarControl.wheelFreqESPS, curCarControl.BwheelSusLevel, curCarControl.FwheelSusLevel);
    }

    private void Exit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Plays the button sound, applies the rate and saves it under "targetFPS", which
    /// GetSettingsSave and the FPS coroutine read back.
    /// </summary>
    public void SetFPS(int FPS)
    {
        _audioManager.PlaySound(SoundVariant.button);
        Application.targetFrameRate = FPS;
        SaveLoad.SetInt("targetFPS", (int)FPS);
    }

    /// <summary>
    /// Day mode sets ambient intensity 1.5, night mode 0.6; the saved flag is derived from the
    /// intensity just set, 1 for day and 0 otherwise.
    /// </summary>
    public void SetDayAndNight(bool onOff)
    {
        if (onOff)
            RenderSettings.ambientIntensity = 1.5f;
        else
            RenderSettings.ambientIntensity = 0.6f;
        SaveLoad.SetInt("dayAndNight", RenderSettings.ambientIntensity == 1.5f ? 1 : 0);
    }

    public void SetMusicVolume(float volume)
    {
        // The saved value is what the audio manager reports back, on the 0..1 scale that
        // GetSettingsSave multiplies by 200.
        _audioManager.SetMusicVolume( volume / 200);
        SaveLoad.SetFloat("MusicVolume", _audioManager.MusicVolume);
    }

    public void SetEngineVolume(float volume)
    {
        _audioManager.SetEngineVolume( volume / 200);
        SaveLoad.SetFloat("EngineVolume", _audioManager.EngineVolume);
    }

    /// <summary>
    /// Assigning Slider.value and Toggle.isOn raises their onValueChanged events when the value
    /// changes, so any handlers wired to these controls run as well.
    /// </summary>
    public void GetSettingsSave()
    {
        // The saved volumes (slider value / 200) go back on the sliders' scale; unsaved, the current volume.
        musicVolume.value = SaveLoad.GetFloat("MusicVolume", _audioManager.MusicVolume) * 200;
        engineVolume.value = SaveLoad.GetFloat("EngineVolume", _audioManager.EngineVolume) * 200;
        // Any saved frame rate other than exactly 30 selects the 60 toggle, including an unset rate.
        if (SaveLoad.GetInt("targetFPS") == 30)
            FPS30.isOn = true;
        else
            FPS60.isOn = true;

        // Any saved value other than 1 selects the night toggle.
        if (SaveLoad.GetInt("dayAndNight") == 1)
            dayOn.isOn = true;
        else
            dayOff.isOn = true;
    }

    /// <summary>
    /// Shows or hides the panel holding the mass labels.
    /// </summary>
    public void ActivateMassUI(bool active)
    {
        massPanel.SetActive(active);
    }

    /// <summary>
    /// Replaces all three bodies at once, so bodies left out become null, then refreshes the mass
    /// label.
    /// </summary>
    public void SetBodyControls(BodyControl main, BodyControl second = null, BodyControl third = null)
    {
        this.bodyControlMain = main;
        this.bodyControlSecond = second;
        this.bodyControlThird = third;
        SetCurMass();
    }

    /// <summary>
    /// Sums a fixed cargo mass per body from its cargoState, with the same table for all three
    /// bodies. Empty, LiquidInMachine and unlisted states add nothing. Bulk cargo, sand in cans and
    /// partial ground bags add 28000 when the body's curHandBrakeHB2Drag is 1 and 1500 otherwise.
    /// </summary>
    public void SetCurMass()
    {
        // Starts from zero so repeated calls do not accumulate.
        tempCurMass = 0;
        if (bodyControlMain != null)
        {
            // For example, a main body holding Planks adds 15000 and a second body holding Stones
            // adds 28000, giving 43000 before the car's mass.
            switch (bodyControlMain.cargoState)
            {
                case CargoState.Empty:
                    break;
                case CargoState.BulkCargo:
                    // A body with curHandBrakeHB2Drag of 1 holding bulk cargo adds 28000; any
                    // other value adds 1500.
                    if (bodyControlMain.curHandBrakeHB2Drag == 1)
                        tempCurMass += 28000;
                    else tempCurMass += 1500;
                    break;
                case CargoState.SandInBigBag:
                    tempCurMass += 2036;
                    break;
                case CargoState.SandInCans:
                    if (bodyControlMain.curHandBrakeHB2Drag == 1)
                        tempCurMass += 28000;
                    else tempCurMass += 1500;
                    break;
                case CargoState.Planks:
                    tempCurMass += 15000;
                    break;
                case CargoState.GroundBagPartSand:
                    if (bodyControlMain.curHandBrakeHB2Drag == 1)
                        tempCurMass += 28000;
                    else tempCurMass += 1500;
                    break;
                case CargoState.ScoopSandInBigBag:
                    tempCurMass += 2036;
                    break;
                case CargoState.BigBagWithBulkCargo:
                    tempCurMass += 2036;
                    break;
                case CargoState.FarmProducts_Vegetables:
                    tempCurMass += 7015;
                    break;
                case CargoState.PipesInMachine:
                    tempCurMass += 10000;
                    break;
                case CargoState.TubesInMachine:
                    tempCurMass += 10441;
                    break;
                case CargoState.HorsesInMachine:
                    // Random.Range with int bounds excludes the maximum, so 300 to 399 is added
                    // and the label can change between calls.
                    tempCurMass += UnityEngine.Random.Range(300, 400);
                    break;
                case CargoState.PalletsInTruck:
                    tempCurMass += 5000;
                    break;
                case CargoState.Stones:
                    tempCurMass += 28000;
                    break;
                case CargoState.Ground:
                    tempCurMass += 150038;
                    break;
                case CargoState.LiquidInMachine:
                    break;
                case CargoState.Log:
                    tempCurMass += 30000;
                    break;
                default:
                    break;
            }
        }
        // The second body uses the same table as the main one.
        if (bodyControlSecond != null)
        {
            switch (bodyControlSecond.cargoState)
            {
                case CargoState.Empty:
                    break;
                case CargoState.BulkCargo:
                    if (bodyControlSecond.curHandBrakeHB2Drag == 1)
                        tempCurMass += 28000;
                    else tempCurMass += 1500;
                    break;
                case CargoState.SandInBigBag:
                    tempCurMass += 2036;
                    break;
                case CargoState.SandInCans:
                    if (bodyControlSecond.curHandBrakeHB2Drag == 1)
                        tempCurMass += 28000;
                    else tempCurMass += 1500;
                    break;
                case CargoState.Planks:
                    tempCurMass += 15000;
                    break;
                case CargoState.GroundBagPartSand:
                    if (bodyControlSecond.curHandBrakeHB2Drag == 1)
                        tempCurMass += 28000;
                    else tempCurMass += 1500;
                    break;
                case CargoState.ScoopSandInBigBag:
                    tempCurMass += 2036;
                    break;
                case CargoState.BigBagWithBulkCargo:
                    tempCurMass += 2036;
                    break;
                case CargoState.FarmProducts_Vegetables:
                    tempCurMass += 7015;
                    break;
                case CargoState.PipesInMachine:
                    tempCurMass += 10000;
                    break;
                case CargoState.TubesInMachine:
                    tempCurMass += 10441;
                    break;
                case CargoState.HorsesInMachine:
                    tempCurMass += UnityEngine.Random.Range(300, 400);
                    break;
                case CargoState.PalletsInTruck:
                    tempCurMass += 5000;
                    break;
                case CargoState.Stones:
                    tempCurMass += 28000;
                    break;
                case CargoState.Ground:
                    tempCurMass += 150038;
                    break;
                case CargoState.LiquidInMachine:
                    break;
                case CargoState.Log:
                    tempCurMass += 30000;
                    break;
                default:
                    break;
            }
        }
        // The third body uses the same table as the main one.
        if (bodyControlThird != null)
        {
            switch (bodyControlThird.cargoState)
            {
                case CargoState.Empty:
                    break;
                case CargoState.BulkCargo:
                    if (bodyControlThird.curHandBrakeHB2Drag == 1)
                        tempCurMass += 28000;
                    else tempCurMass += 1500;
                    break;
                case CargoState.SandInBigBag:
                    tempCurMass += 2036;
                    break;
                case CargoState.SandInCans:
                    if (bodyControlThird.curHandBrakeHB2Drag == 1)
                        tempCurMass += 28000;
                    else tempCurMass += 1500;
                    break;
                case CargoState.Planks:
                    tempCurMass += 15000;
                    break;
                case CargoState.GroundBagPartSand:
                    if (bodyControlThird.curHandBrakeHB2Drag == 1)
                        tempCurMass += 28000;
                    else tempCurMass += 1500;
                    break;
                case CargoState.ScoopSandInBigBag:
                    tempCurMass += 2036;
                    break;
                case CargoState.BigBagWithBulkCargo:
                    tempCurMass += 2036;
                    break;
                case CargoState.FarmProducts_Vegetables:
                    tempCurMass += 7015;
                    break;
                case CargoState.PipesInMachine:
                    tempCurMass += 10000;
                    break;
                case CargoState.TubesInMachine:
                    tempCurMass += 10441;
                    break;
                case CargoState.HorsesInMachine:
                    tempCurMass += UnityEngine.Random.Range(300, 400);
                    break;
                case CargoState.PalletsInTruck:
                    tempCurMass += 5000;
                    break;
                case CargoState.Stones:
                    tempCurMass += 28000;
                    break;
                case CargoState.Ground:
                    tempCurMass += 150038;
                    break;
                case CargoState.LiquidInMachine:
                    break;
                case CargoState.Log:
                    tempCurMass += 30000;
                    break;
                default:
                    break;
            }
        }

        // The display shows the car's own mass plus the cargo. For example, 9000 + 28000 = 37000.
        // The main body's carried cargo adds its weight. curCarControl must be set before any call,
        // including the one made from SetBodyControls.
        if (bodyControlMain != null)
            tempCurMass += bodyControlMain.curMass;
        // The sum is shown as a float converted to text; with a 9000 car and a 15000 cargo total
        // it reads 24000.
        curMass.text = (curCarControl.carMass + tempCurMass).ToString();
    }

    /// <summary>
    /// Refuels through the car and hides the panel; SetRpmAndSpeed shows it again the next time
    /// fuel falls under a quarter of the tank.
    /// </summary>
    public void ByFuel()
    {
        curCarControl.Fuel(true);
        FuelPanel.SetActive(false);

    }

    /// <summary>
    /// Passes the toggle state straight to the car's ABS flag.
    /// </summary>
    public void ABSControl(bool on)
    {
        curCarControl.ABS = on;
    }

    /// <summary>
    /// The repair runs only in the reward callback; the cancel callback does nothing, so the motor
    /// stays broken.
    /// </summary>
    public void BeforeMotorRepairADS()
    {
        ShowGlobalRewardVideo(() =>
        {
            curCarControl.MotorRepaire();
        },
        () =>
        {
        });
    }

    /// <summary>
    /// The garage repair calls the car directly, without an ad.
    /// </summary>
    public void BeforeMotorRepairInGarage()
    {
        curCarControl.MotorRepaire();
    }

    /// <summary>
    /// Delegates to the promo manager, which owns that window.
    /// </summary>
    public void ShowPromocodeWindow()
    {
        _promoManager.ShowPromocodeWindow();
    }

    public void ShowShopWindow()
    {
        _audioManager.PlaySound(SoundVariant.button);
        // The shop opens on its money section.
        _windowManager.Show<ShopWindow>(ShopManager.Section.Money);
    }
    /// <summary>
    /// Opens the instant cargo sale panel on the canvas through the window manager by its resource
    /// path.
    /// </summary>
    public void ShowSellCargoInstantlyindow()
    {
        _audioManager.PlaySound(SoundVariant.button);
        _windowManager.ShowWindow(WindowResourcePathes.SELL_CARGO_INSTANTLY_PANEL, UIPlaces.Canvas, 1);
    }

    /// <summary>
    /// Opens the boost-or-continue panel the same way as the instant sale panel.
    /// </summary>
    public void ShowWarehouseFillingWindow()
    {
        _audioManager.PlaySound(SoundVariant.button);
        _windowManager.ShowWindow(WindowResourcePathes.BOOST_OR_CONTINUE, UIPlaces.Canvas, 1);
    }

    private IEnumerator HeatControl()
    {
        // Every three seconds the motor heats by a tenth while the pedal is down and cools by a tenth
        // otherwise (not with the heat cheat on); the lamp lights from 0.8, and at full heat the motor
        // breaks. The loop schedules itself again, which keeps heatControlCoroutine non-null for Update.
        yield return new WaitForSeconds(3f);
        // Unity's boolean test on a component is false while no car is set or it was destroyed,
        // and the heat cheat also holds the value; the loop still reschedules.
        if (curCarControl && !curCarControl.heatControlCheat)
        {
            // With the pedal down heat 0.7 becomes 0.8 and lights the lamp; with it up heat 0.1
            // becomes 0 and stays there, since Clamp01 keeps the range 0..1.
            heat = Mathf.Clamp01(heat + (curCarControl.pressWay > 0f ? 0.1f : -0.1f));
            heatLamp.enabled = heat >= 0.8f;
            // The isMotorBroken guard makes the break happen once, while heat stays at 1 on later
            // rounds.
            if (heat >= 1f && !curCarControl.isMotorBroken)
            {
                curCarControl.isMotorBroken = true;
                curCarControl.state = CarControl.CarState.Dead;
                motorBrokenPanel.SetActive(true);
                // Tells subscribers to repaint so screens that depend on the car state refresh.
                _subscriptionManager.Trigger(Evt.REPAINT_ADAPTABLES);
            }
        }

        // A fresh coroutine is started for the next round and its handle replaces the old one.
        heatControlCoroutine = StartCoroutine(HeatControl());
    }

    /// <summary>
    /// Sets maxPowerUi to 1 when on and to 0 when off.
    /// </summary>
    public void MaxPower(bool on)
    {
        if (on)
            maxPowerUi = 1f;
        else
            maxPowerUi = 0f;
    }

    /// <summary>
    /// Index 0 selects English and 1 Russian; any other index leaves the language unchanged.
    /// </summary>
    public void SetLanguage(int language)
    {
        if (language == 0)
            _localizationLoader.SetLanguage(LANGUAGE.ENGLISH);
        else if (language == 1)
            _localizationLoader.SetLanguage(LANGUAGE.RUSSIAN);
    }

    /// <summary>
    /// Waits 0.2 s before comparing, so the panel reflects the fuel level at that moment.
    /// </summary>
    private IEnumerator Fuel()
    {
        yield return new WaitForSeconds(0.2f);

        // The refuel panel is shown once the fuel left is no more than the estimated fuel rate (a dry
        // tank), and hidden otherwise.
        FuelPanel.SetActive(curCarControl.estimateFuelRate >= curCarControl.CurFuel);

    }

    /// <summary>
    /// For the first 400 frames the target is forced to 60 and the label shows the smoothed rate;
    /// afterwards the saved target applies and the label keeps its last reading.
    /// </summary>
    private IEnumerator FPS()
    {
        Application.targetFrameRate = 60;
        int em = 0;
        while (em < 400)
        {
            // The cast truncates: a smoothed frame time of 0.0167 s reads "FPS: 59".
            fps.text = "FPS: " + (int)(1.0f / Time.smoothDeltaTime);
            em++;
            yield return new WaitForEndOfFrame();
        }
        Application.targetFrameRate = SaveLoad.GetInt("targetFPS");
    }

    /// <summary>
    /// Slider positions 0 to 5 are manual gears 1 to 6 and position 6 means automatic: position 2
    /// sets the label "3" and GearSwitch(3).
    /// </summary>
    public void Gear(Slider slider)
    {
        if (slider.value == 6)
        {
            AutoDriveBreakButton(true);
            return;
        }
        AutoOrManual = false;
        wv = (slider.value + 1).ToString();
        gearText.text = wv;
        curCarControl.GearSwitch((int)slider.value + 1);
    }

    /// <summary>
    /// With drive set the slider returns to 0 and automatic mode is engaged; otherwise the gear
    /// currently on the slider is selected manually, exactly as in Gear.
    /// </summary>
    public void PowerButton(bool drive)
    {
        if (drive)
        {
            gearSlider.value = 0;
            AutoDriveBreakButton(true);
        }
        else
        {
            AutoOrManual = false;
            wv = (gearSlider.value + 1).ToString();
            gearText.text = wv;
            curCarControl.GearSwitch((int)gearSlider.value + 1);
        }
    }

    /// <summary>
    /// Puts the slider on the automatic position and shows "A". With Break true the current gear is
    /// kept; with Break false the car switches to gear 7. play stays false when the car is Dead.
    /// </summary>
    public void AutoDriveBreakButton(bool Break)
    {
        powerDrive = 1;
        play = true;
        gearSlider.value = 6;
        AutoOrManual = true;
        wv = "A";
        gearText.text = wv;
        if (curCarControl.state == CarControl.CarState.Dead)
            play = false;
        if (!Break)
            curCarControl.GearSwitch(7);
    }

    public void SelectionSpeedometrAndTahometr()
    {

    }

    /// <summary>
    /// Drives the speedometer, tachometer, fuel and heat needles and the speed label. The first
    /// branch, taken while frontWSCol1 is enabled, reads its rpm; the other reads the car's curRpm
    /// and uses wider angle ranges. Mathf.Lerp clamps its parameter to 0..1, so values past either
    /// end pin the needle.
    /// </summary>
    public void SetRpmAndSpeed()
    {
        if (!curCarControl)
            return;

        // Rounded to two decimals: 45 of a maximum of 90 gives 0.5 and the needle angle Lerp(-5,
        // -277, 0.5) = -141.
        speed = (Mathf.Round((curCarControl.curSpeed / curCarControl.carState.maxSpeed) * 100)) / 100;
        // A negative ratio while reversing is floored at 0.
        if (speed < 0)
            speed = 0;

        if (curCarControl.frontWSCol1.enabled)
        {
            if (Application.isMobilePlatform)
                speedometrArrow.eulerAngles = new Vector3(0, 0, Mathf.Lerp(-5, -277, speed));
            else
                speedometrArrow.eulerAngles = new Vector3(0, 0, Mathf.Lerp(-5, -277, speed));
            // The tachometer parameter is rpm / 1200 - 0.35 rounded: 1200 rpm gives 0.65 and an
            // angle of about 83.3; below 0.01 pedal the rpm counts as 0, giving -0.35, which Lerp
            // clamps to the -35 end.
            tahometrArrow.eulerAngles = new Vector3(0, 180, Mathf.Lerp(-35, 147, (Mathf.Round(((curCarControl.pressWay < 0.01f ? 0 : curCarControl.frontWSCol1.rpm / 1200) - 0.35f) * 100)) / 100));
            // A full tank puts the needle at 8.8 degrees and an empty one at -100.7.
            fuelArrow.eulerAngles = new Vector3(0, 0, Mathf.Lerp(8.8f, -100.7f, curCarControl.CurFuel / curCarControl.fuelTankVolume));
            heatArrow.eulerAngles = new Vector3(0, 0, Mathf.Lerp(45.4f, -13f, heat));
            // The label is (speed - 0.01) * 300, truncated. A ratio of 0.5 reads 147, and a ratio
            // of 0.01 or less reads 0.
            speedometrArrow.GetChild(0).GetComponent<Text>().text = ((int)(Mathf.Max(0f, speed - 0.01f) * 300)).ToString();
            // Below a quarter of the tank (under 50 in a 200 tank) the check coroutine starts
            // while the panel is hidden, so it can be started on several frames until it decides.
            if (curCarControl.CurFuel < curCarControl.fuelTankVolume / 4 && FuelPanel.activeSelf == false)
                StartCoroutine(Fuel());
        }
        else
        {
            if (Application.isMobilePlatform)
                speedometrArrow.eulerAngles = new Vector3(0, 0, Mathf.Lerp(10.6f, -290f, speed));
            else
                speedometrArrow.eulerAngles = new Vector3(0, 0, Mathf.Lerp(10.6f, -290f, speed));
            // Here the rpm offset is 0.20, so 1200 rpm gives 0.8 and an angle of -50 + 215 * 0.8 =
            // 122.
            tahometrArrow.eulerAngles = new Vector3(0, 180, Mathf.Lerp(-50, 165, (Mathf.Round(((curCarControl.pressWay < 0.01f ? 0 : curCarControl.curRpm / 1200) - 0.20f) * 100)) / 100));
            fuelArrow.eulerAngles = new Vector3(0, 0, Mathf.Lerp(8.8f, -100.7f, curCarControl.CurFuel / curCarControl.fuelTankVolume));
            heatArrow.eulerAngles = new Vector3(0, 0, Mathf.Lerp(45.4f, -13f, heat));
            speedometrArrow.GetChild(0).GetComponent<Text>().text = ((int)(Mathf.Max(0f, speed - 0.01f) * 300)).ToString();
            if (curCarControl.CurFuel < curCarControl.fuelTankVolume / 4 && FuelPanel.activeSelf == false)
                StartCoroutine(Fuel());
        }
    }

    /// <summary>
    /// Stops any running money routine before starting a new one, so only one writes moneyText at a
    /// time.
    /// </summary>
    [Obsolete("Use Changer instead")]
    public void Money(int money, Text textField = null)
    {
        if (setMoney != null)
        {
            StopCoroutine(setMoney);
        }
        setMoney = SetMoney(money, textField);
        StartCoroutine(setMoney);
    }

    /// <summary>
    /// Adds curMoney through the car's Stats and refreshes the label in steps. Each tick re-reads
    /// the balance, minus the number parsed from the extra field, every 0.02 s. The step is max(1,
    /// |curMoney| / 20): 1000 gives 20 ticks of 50, 10 gives 10 ticks of 1, and 0 skips the loop.
    /// </summary>
    private IEnumerator SetMoney(int curMoney, Text additionalMoneyField = null)
    {
        _audioManager.PlaySound(SoundVariant.BuyingParts);
        // Convert.ToInt32 throws on text that is not an integer, so the extra field must hold a
        // plain number.
        var adMoney = additionalMoneyField == null ? 0 : Convert.ToInt32(additionalMoneyField.text);
        int num = 0;
        // The money is added before the label loop, so the final label already includes it.
        curCarControl.GetComponent<Stats>().AddMoney(curMoney);
        while (num < Mathf.Abs(curMoney))
        {
            int tmp = _stats.Money - adMoney;
            moneyText.text = tmp.ToString();
            num += Mathf.Max(1, Mathf.Abs(curMoney) / 20);
            yield return new WaitForSeconds(0.02f);
        }
        moneyText.text = (_stats.Money - adMoney).ToString();
    }

    /// <summary>
    /// Pays for a delivery. With Rua at 0.5 or more and the accumulated distance price below
    /// DistancePrice(), the pay grows with the car's distance from the garage plus a tenth of
    /// CurDistancePrice; otherwise 100 is paid and DistancePrice() is taken off CurDistancePrice.
    /// With Rua below 0.5 the pay is 1.
    /// </summary>
    public void Sale()
    {
        if (_stats.Rua >= 0.5f)
        {
            if (_stats.CurDistancePrice < _stats.DistancePrice())
            {
                // Distance / 200 * 100, rounded: 300 units from the garage gives 150, and a
                // CurDistancePrice of 40 adds 4 more.
                int num = Mathf.RoundToInt(Vector3.Distance(curCarControl.transform.position, _game.currentGarage.transform.position) / 200f * 100);
                num += (int)(_stats.CurDistancePrice / 10);
                _stats.Money = _stats.Money + num;
                Money(_stats.Money - num);
            }
            else
            {
                _stats.Money = _stats.Money + 100;
                Money(_stats.Money - 100);
                _stats.CurDistancePrice -= _stats.DistancePrice();
            }
        }
        else
        {
            _stats.Money = _stats.Money + 1;
            Money(_stats.Money - 1);
            _stats.CurDistancePrice -= _stats.DistancePrice();
        }
    }

    /// <summary>
    /// Upgrades marked "MAX" by GetCurCarUpgradeLvls get a disabled button reading "MAX"; every
    /// other button shows the price at the car's current level followed by "$".
    /// </summary>
    void SetUpgradeButtonSettings()
    {
        for (int em = 0; em < 9; em++)
        {
            if (LvlTexts[em].text == "MAX")
            {
                LvlPriceButtons[em].interactable = false;
                LvlPriceButtons[em].transform.GetChild(0).GetComponent<Text>().text = "MAX";
            }
            else
            {
                switch (em)
                {
                    case 0:
                        LvlPriceButtons[em].transform.GetChild(0).GetComponent<Text>().text = Game.Upgrade.upgradeSpeed.GetUpgradePrice(_game.curCarData.SpeedLvl) + "$";
                        break;
                    case 1:
                        LvlPriceButtons[em].transform.GetChild(0).GetComponent<Text>().text = Game.Upgrade.upgradeEnginePower.GetUpgradePrice(_game.curCarData.EnginePowerLvl) + "$";
                        break;
                    case 2:
                        LvlPriceButtons[em].transform.GetChild(0).GetComponent<Text>().text = Game.Upgrade.upgradePick.GetUpgradePrice(_game.curCarData.PickLvl) + "$";

                        break;
                    case 3:
                        LvlPriceButtons[em].transform.GetChild(0).GetComponent<Text>().text = Game.Upgrade.upgradeRecovery.GetUpgradePrice(_game.curCarData.RecoveryLvl) + "$";
                        break;
                    case 4:
                        LvlPriceButtons[em].transform.GetChild(0).GetComponent<Text>().text = Game.Upgrade.upgradeTireGrip.GetUpgradePrice(_game.curCarData.TireGripLvl) + "$";
                        break;
                    case 5:
                        LvlPriceButtons[em].transform.GetChild(0).GetComponent<Text>().text = Game.Upgrade.upgradeQualitySuspension.GetUpgradePrice(_game.curCarData.QualitySuspensionLvl) + "$";
                        break;
                    case 6:
                        LvlPriceButtons[em].transform.GetChild(0).GetComponent<Text>().text = Game.Upgrade.upgradeDamping.GetUpgradePrice(_game.curCarData.DampingLvl) + "$";
                        break;
                    case 7:
                        LvlPriceButtons[em].transform.GetChild(0).GetComponent<Text>().text = Game.Upgrade.upgradeSuspensionTravel.GetUpgradePrice(_game.curCarData.SuspensionTravelLvl) + "$";
                        break;
                    case 8:
                        LvlPriceButtons[em].transform.GetChild(0).GetComponent<Text>().text = Game.Upgrade.upgradeFuel.GetUpgradePrice(_game.curCarData.FuelLvl) + "$";
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Raises one upgrade level. The level before the raise is kept in lvl, the level is
    /// incremented, and reaching the cap (10, or 15 with a subscription) marks it "MAX". The price
    /// is then taken from the stats, the upgrades are pushed to the car's Stats and the estimates
    /// recomputed, and GetCurCarUpgradeLvls rewrites every label. The Start listener checks the
    /// balance before calling.
    /// </summary>
    public void ByUpgrade(Game.Upgrade wantToUpgrade, int price)
    {
        int tempMaxUpgradeLvl = _subscriptionManager.IsSubscriptionActive() ? SUBSCRIPTION_MAX_CAR_UPGRADES : DEFAULT_MAX_CAR_UPGRADES;//если есть подписка, то 15 лвл улучшений, иначе 10
        int lvl = 0;
        if (wantToUpgrade == Game.Upgrade.upgradeSpeed)//максимальная скорость машины
        {
            lvl = _game.curCarData.SpeedLvl;
            LvlTexts[0].text = _game.curCarData.SpeedLvl.ToString();
            LvlPriceButtons[0].transform.GetChild(0).GetComponent<Text>().text = Game.Upgrade.upgradeSpeed.GetUpgradePrice(_game.curCarData.SpeedLvl) + "$";
            _game.curCarData.SpeedLvl += 1;
            // Equality with the cap: a speed level of 9 without a subscription becomes 10 and
            // switches the row to "MAX".
            if (_game.curCarData.SpeedLvl == tempMaxUpgradeLvl)
            {
                LvlTexts[0].text = "MAX";
                LvlPriceButtons[0].interactable = false;
                LvlPriceButtons[0].transform.GetChild(0).GetComponent<Text>().text = "MAX";
            }
        } else if (wantToUpgrade == Game.Upgrade.upgradeEnginePower)//мощность двигателя
        {
            lvl = _game.curCarData.EnginePowerLvl;
            LvlTexts[1].text = _game.curCarData.EnginePowerLvl.ToString();
            LvlPriceButtons[1].transform.GetChild(0).GetComponent<Text>().text = Game.Upgrade.upgradeEnginePower.GetUpgradePrice(_game.curCarData.EnginePowerLvl) + "$";
            _game.curCarData.EnginePowerLvl += 1;
            if (_game.curCarData.EnginePowerLvl == tempMaxUpgradeLvl)
            {
                LvlTexts[1].text = "MAX";
                LvlPriceButtons[1].interactable = false;
                LvlPriceButtons[1].transform.GetChild(0).GetComponent<Text>().text = "MAX";
            }
        }
        else if (wantToUpgrade == Game.Upgrade.upgradePick)//сцепление колёс
        {
            lvl = _game.curCarData.PickLvl;
            LvlTexts[2].text = _game.curCarData.PickLvl.ToString();
            LvlPriceButtons[2].transform.GetChild(0).GetComponent<Text>().text = Game.Upgrade.upgradePick.GetUpgradePrice(_game.curCarData.PickLvl) + "$";
            _game.curCarData.PickLvl += 1;
            if (_game.curCarData.PickLvl == tempMaxUpgradeLvl)
            {
                LvlTexts[2].text = "MAX";
                LvlPriceButtons[2].interactable = false;
                LvlPriceButtons[2].transform.GetChild(0).GetComponent<Text>().text = "MAX";
            }
        }
        else if (wantToUpgrade == Game.Upgrade.upgradeRecovery)//восстановление баланса колёс
        {
            lvl = _game.curCarData.RecoveryLvl;
            LvlTexts[3].text = _game.curCarData.RecoveryLvl.ToString();
            LvlPriceButtons[3].transform.GetChild(0).GetComponent<Text>().text = Game.Upgrade.upgradeRecovery.GetUpgradePrice(_game.curCarData.RecoveryLvl) + "$";
            _game.curCarData.RecoveryLvl += 1;
            if (_game.curCarData.RecoveryLvl == tempMaxUpgradeLvl)
            {
                LvlTexts[3].text = "MAX";
                LvlPriceButtons[3].interactable = false;
                LvlPriceButtons[3].transform.GetChild(0).GetComponent<Text>().text = "MAX";
            }
        }
        else if (wantToUpgrade == Game.Upgrade.upgradeTireGrip)//трение покрышек
        {
            lvl = _game.curCarData.TireGripLvl;
            LvlTexts[4].text = _game.curCarData.TireGripLvl.ToString();
            LvlPriceButtons[4].transform.GetChild(0).GetComponent<Text>().text = Game.Upgrade.upgradeTireGrip.GetUpgradePrice(_game.curCarData.TireGripLvl) + "$";
            _game.curCarData.TireGripLvl += 1;
            if (_game.curCarData.TireGripLvl == tempMaxUpgradeLvl)
            {
                LvlTexts[4].text = "MAX";
                LvlPriceButtons[4].interactable = false;
                LvlPriceButtons[4].transform.GetChild(0).GetComponent<Text>().text = "MAX";
            }
        }
        else if (wantToUpgrade == Game.Upgrade.upgradeQualitySuspension)//качество подвески
        {
            lvl = _game.curCarData.QualitySuspensionLvl;
            LvlTexts[5].text = _game.curCarData.QualitySuspensionLvl.ToString();
            LvlPriceButtons[5].transform.GetChild(0).GetComponent<Text>().text = Game.Upgrade.upgradeQualitySuspension.GetUpgradePrice(_game.curCarData.QualitySuspensionLvl) + "$";
            _game.curCarData.QualitySuspensionLvl += 1;
            if (_game.curCarData.QualitySuspensionLvl == tempMaxUpgradeLvl)
            {
                LvlTexts[5].text = "MAX";
                LvlPriceButtons[5].interactable = false;
                LvlPriceButtons[5].transform.GetChild(0).GetComponent<Text>().text = "MAX";
            }
        }
        else if (wantToUpgrade == Game.Upgrade.upgradeDamping)//демпфирование
        {
            lvl = _game.curCarData.DampingLvl;
            LvlTexts[6].text = _game.curCarData.DampingLvl.ToString();
            LvlPriceButtons[6].transform.GetChild(0).GetComponent<Text>().text = Game.Upgrade.upgradeDamping.GetUpgradePrice(_game.curCarData.DampingLvl) + "$";
            _game.curCarData.DampingLvl += 1;
            if (_game.curCarData.DampingLvl == tempMaxUpgradeLvl)
            {
                LvlTexts[6].text = "MAX";
                LvlPriceButtons[6].interactable = false;
                LvlPriceButtons[6].transform.GetChild(0).GetComponent<Text>().text = "MAX";
            }
        }
        else if (wantToUpgrade == Game.Upgrade.upgradeSuspensionTravel)//амплитуда подвески
        {
            lvl = _game.curCarData.SuspensionTravelLvl;
            LvlTexts[7].text = _game.curCarData.SuspensionTravelLvl.ToString();
            LvlPriceButtons[7].transform.GetChild(0).GetComponent<Text>().text = Game.Upgrade.upgradeSuspensionTravel.GetUpgradePrice(_game.curCarData.SuspensionTravelLvl) + "$";
            _game.curCarData.SuspensionTravelLvl += 1;
            if (_game.curCarData.SuspensionTravelLvl == tempMaxUpgradeLvl)
            {
                LvlTexts[7].text = "MAX";
                LvlPriceButtons[7].interactable = false;
                LvlPriceButtons[7].transform.GetChild(0).GetComponent<Text>().text = "MAX";
            }
        }
        else if (wantToUpgrade == Game.Upgrade.upgradeFuel)//размер топливного бака
        {
            lvl = _game.curCarData.FuelLvl;
            LvlTexts[8].text = _game.curCarData.FuelLvl.ToString();
            LvlPriceButtons[8].transform.GetChild(0).GetComponent<Text>().text = Game.Upgrade.upgradeFuel.GetUpgradePrice(_game.curCarData.FuelLvl) + "$";
            _game.curCarData.FuelLvl += 1;
            if (_game.curCarData.FuelLvl == tempMaxUpgradeLvl)
            {
                LvlTexts[8].text = "MAX";
                LvlPriceButtons[8].interactable = false;
                LvlPriceButtons[8].transform.GetChild(0).GetComponent<Text>().text = "MAX";
            }
        }
        // Receives the level from before the increment.
        wantToUpgrade.SetNextLvlPrice(lvl);
        _stats.Money = _stats.Money - price;
        Money(_game.curCarData.Money - price);
        // The car's Stats must receive the new levels before the acceleration and fuel-rate
        // estimates below are read from it.
        curCarControl.GetComponent<Stats>().SetCarUpgrades(_game.curCarData);
        curCarControl.estimateCurAccel = curCarControl.GetComponent<Stats>().GetEstimateCurAccel(curCarControl);
        curCarControl.estimateFuelRate = curCarControl.GetComponent<Stats>().GetEstimateFuelRate(curCarControl);
        GetCurCarUpgradeLvls();
    }

    /// <summary>
    /// Writes the nine level numbers, replaces capped ones with "MAX" and disables their buttons,
    /// then lets SetUpgradeButtonSettings write the prices, and finally sets the wheel-drive
    /// buttons.
    /// </summary>
    public void GetCurCarUpgradeLvls()
    {
        LvlTexts[0].text = _game.curCarData.SpeedLvl.ToString();
        LvlTexts[1].text = _game.curCarData.EnginePowerLvl.ToString();
        LvlTexts[2].text = _game.curCarData.PickLvl.ToString();
        LvlTexts[3].text = _game.curCarData.RecoveryLvl.ToString();
        LvlTexts[4].text = _game.curCarData.TireGripLvl.ToString();
        LvlTexts[5].text = _game.curCarData.QualitySuspensionLvl.ToString();
        LvlTexts[6].text = _game.curCarData.DampingLvl.ToString();
        LvlTexts[7].text = _game.curCarData.SuspensionTravelLvl.ToString();
        LvlTexts[8].text = _game.curCarData.FuelLvl.ToString();
        // A level at the cap shows "MAX" (10, 15 with a subscription), which SetUpgradeButtonSettings reads.
        int tempMaxUpgradeLvl = _subscriptionManager.IsSubscriptionActive() ? SUBSCRIPTION_MAX_CAR_UPGRADES : DEFAULT_MAX_CAR_UPGRADES;
        for (int em = 0; em < 9; em++)
        {
            // Button em reads the level of the upgrade em steps after upgradeSpeed: with a cap of
            // 10, a fuel level of 10 disables the last button and labels it "MAX".
            LvlPriceButtons[em].interactable = _game.curCarData.Lvl(Game.Upgrade.upgradeSpeed + em) < tempMaxUpgradeLvl;
            if (!LvlPriceButtons[em].interactable)
                LvlTexts[em].text = "MAX";
        }
        SetUpgradeButtonSettings();

        // The world-model key is the lowercased car name plus "_wheel_drive"; once it is purchased
        // the Off button shows and the On button hides.
        wheelDriveButtonOff.SetActive(_worldModel.IsPurchased(_stats.GetName().ToLower() + "_wheel_drive"));
        wheelDriveButtonOn.SetActive(!_worldModel.IsPurchased(_stats.GetName().ToLower() + "_wheel_drive"));


        // In Parket mode a per-car SaveLoad counter, keyed by the unlowered name plus
        // "wheelDrive", decides the On button: it shows only while the counter is 0.
        if (curCarControl.wheelModification == CarControl.WheelModification.Parket)
            wheelDriveButtonOn.SetActive(SaveLoad.GetInt(curCarControl.gameObject.GetComponent<Stats>().GetName() + "wheelDrive") == 0);
    }

    /// <summary>
    /// Loads fourteen suspension values saved under the car's name plus the field name, then
    /// applies them to the sliders and wheels through SetWheelSimulate.
    /// </summary>
    public void GetSusSettings()
    {
        curCarControl.CEBalance = SaveLoad.GetFloat(curCarControl.gameObject.GetComponent<Stats>().GetName() + "CEBalance");
        curCarControl.RCBalance = SaveLoad.GetFloat(curCarControl.gameObject.GetComponent<Stats>().GetName() + "RCBalance");
        curCarControl.Fcompress = SaveLoad.GetInt(curCarControl.gameObject.GetComponent<Stats>().GetName() + "Fcompress");
        curCarControl.Bcompress = SaveLoad.GetInt(curCarControl.gameObject.GetComponent<Stats>().GetName() + "Bcompress");
        curCarControl.Fdamper = SaveLoad.GetInt(curCarControl.gameObject.GetComponent<Stats>().GetName() + "Fdamper");
        curCarControl.Bdamper = SaveLoad.GetInt(curCarControl.gameObject.GetComponent<Stats>().GetName() + "Bdamper");
        curCarControl.wheelSusHigh = SaveLoad.GetInt(curCarControl.gameObject.GetComponent<Stats>().GetName() + "wheelSusHigh");
        curCarControl.wheelSusLow = SaveLoad.GetInt(curCarControl.gameObject.GetComponent<Stats>().GetName() + "wheelSusLow");
        curCarControl.wheelDistance = SaveLoad.GetFloat(curCarControl.gameObject.GetComponent<Stats>().GetName() + "wheelDistance");
        curCarControl.BwheelSusLevel = SaveLoad.GetFloat(curCarControl.gameObject.GetComponent<Stats>().GetName() + "BwheelSusLevel");
        curCarControl.wheelFreqESPS = SaveLoad.GetFloat(curCarControl.gameObject.GetComponent<Stats>().GetName() + "wheelFreqESPS");
        curCarControl.wheelDampingRatioESPS = SaveLoad.GetFloat(curCarControl.gameObject.GetComponent<Stats>().GetName() + "wheelDampingRatioESPS");
        curCarControl.FwheelSusLevel = SaveLoad.GetFloat(curCarControl.gameObject.GetComponent<Stats>().GetName() + "FwheelSusLevel");
        curCarControl.currentStablByGears = SaveLoad.GetFloat(curCarControl.gameObject.GetComponent<Stats>().GetName() + "currentStablByGears");
        SetWheelSimulate();
    }

    /// <summary>
    /// Saves the same fourteen values under the same keys GetSusSettings reads, so the two key
    /// lists must stay in step, then reapplies them.
    /// </summary>
    public void SetSusSettings()
    {
        SaveLoad.SetFloat(curCarControl.gameObject.GetComponent<Stats>().GetName() + "CEBalance", curCarControl.CEBalance);
        SaveLoad.SetFloat(curCarControl.gameObject.GetComponent<Stats>().GetName() + "RCBalance", curCarControl.RCBalance);
        SaveLoad.SetInt(curCarControl.gameObject.GetComponent<Stats>().GetName() + "Fcompress", curCarControl.Fcompress);
        SaveLoad.SetInt(curCarControl.gameObject.GetComponent<Stats>().GetName() + "Bcompress", curCarControl.Bcompress);
        SaveLoad.SetInt(curCarControl.gameObject.GetComponent<Stats>().GetName() + "Fdamper", curCarControl.Fdamper);
        SaveLoad.SetInt(curCarControl.gameObject.GetComponent<Stats>().GetName() + "Bdamper", curCarControl.Bdamper);
        SaveLoad.SetInt(curCarControl.gameObject.GetComponent<Stats>().GetName() + "wheelSusHigh", curCarControl.wheelSusHigh);
        SaveLoad.SetInt(curCarControl.gameObject.GetComponent<Stats>().GetName() + "wheelSusLow", curCarControl.wheelSusLow);
        SaveLoad.SetFloat(curCarControl.gameObject.GetComponent<Stats>().GetName() + "wheelDistance", curCarControl.wheelDistance);
        SaveLoad.SetFloat(curCarControl.gameObject.GetComponent<Stats>().GetName() + "BwheelSusLevel", curCarControl.BwheelSusLevel);
        SaveLoad.SetFloat(curCarControl.gameObject.GetComponent<Stats>().GetName() + "wheelFreqESPS", curCarControl.wheelFreqESPS);
        SaveLoad.SetFloat(curCarControl.gameObject.GetComponent<Stats>().GetName() + "wheelDampingRatioESPS", curCarControl.wheelDampingRatioESPS);
        SaveLoad.SetFloat(curCarControl.gameObject.GetComponent<Stats>().GetName() + "FwheelSusLevel", curCarControl.FwheelSusLevel);
        SaveLoad.SetFloat(curCarControl.gameObject.GetComponent<Stats>().GetName() + "currentStablByGears", curCarControl.currentStablByGears);
        SetWheelSimulate();
    }

    /// <summary>
    /// Resets the suspension to fixed defaults without saving them; with wheelModification Off the
    /// height sliders then read 200 / 250 = 0.8.
    /// </summary>
    public void SetStandartSusSettings()
    {
        curCarControl.CEBalance = 0.9f;
        curCarControl.RCBalance = 2.93f;
        curCarControl.Fcompress = 44000;
        curCarControl.Bcompress = 44000;
        curCarControl.Fdamper = 3900;
        curCarControl.Bdamper = 3900;
        curCarControl.wheelSusHigh = 200;
        curCarControl.wheelSusLow = 0;
        curCarControl.wheelDistance = 0f;
        curCarControl.BwheelSusLevel = 0.8f;
        curCarControl.wheelFreqESPS = 4;
        curCarControl.wheelDampingRatioESPS = 4;
        curCarControl.FwheelSusLevel = 0.8f;
        curCarControl.currentStablByGears = 800;
        SetWheelSimulate();
    }

    /// <summary>
    /// Entering hides the tuning buttons and shows the paint price with "$"; leaving reverses both.
    /// </summary>
    public void EnterAndExitColorMenu(bool enterOrExit)
    {
        menuButtons.SetActive(!enterOrExit);
        colorPriceText.enabled = enterOrExit;
        colorPriceText.text = _game.colorPrice + "$";
    }

    public void ByColor()
    {
        // The paint costs Game.colorPrice. The color is saved and applied before the charge, and only
        // when the balance covers it.
        if (_stats.Money >= _game.colorPrice)
        {
            // The same slider color goes to the save key name plus "Color", the car data, the
            // renderer's material and the CarColor component.
            SaveLoad.SetColor(_stats.GetName() + "Color", new Color(colorR.value, colorG.value, colorB.value));
            _game.curCarData.Color = new Color(colorR.value, colorG.value, colorB.value);
            curCarControl.GetComponent<Renderer>().material.color = new Color(colorR.value, colorG.value, colorB.value);
            curCarControl.GetComponent<CarColor>().SwitchColor(_game.curCarData.Color);
            // The charge goes through the car's Money method.
            curCarControl.Money(-_game.colorPrice);
        }
    }

    /// <summary>
    /// A preview: the slider color is applied to the car without saving it or charging for it.
    /// </summary>
    public void SwitchColor()
    {
        curCarControl.GetComponent<Renderer>().material.color = new Color(colorR.value, colorG.value, colorB.value);
        curCarControl.GetComponent<CarColor>().SwitchColor(new Color(colorR.value, colorG.value, colorB.value));
    }

    public void EnterAndExitWheelAndDiskMenu(bool enterAndExit) //вход и выход в/из меню смены колёсных дисков и шин
    {
        // The buy button is shown only while the car's "Tyre" flag is 0; ByWheelAndDisk sets it to
        // 1.
        menuButtons.SetActive(!enterAndExit);
        BuyDiskForADS.gameObject.SetActive(enterAndExit);
        wheelAndDiskByButton.SetActive(SaveLoad.GetInt(_stats.GetName() + "Tyre") == 0);
    }

    /// <summary>
    /// Смена моделей дисков
    /// </summary>
    /// <param name="model">Диск-модель - 5, 6 Полировка, Двухцветный</param>
    public void SwitchDisk(DiskModel model)
    {
        // Every fourth-wheel model first has all three disk objects hidden, then the object
        // matching model.kind shown; body wheels get the disk only for indices within their array.
        int em = 0;
        while (em < curCarControl.fourthWheelModels.Length)
        {
            curCarControl.fourthWheelModels[em].diskModel.SetActive(false);
            curCarControl.fourthWheelModels[em].DiskPolishingModel.SetActive(false);
            curCarControl.fourthWheelModels[em].DiskTwoColorModel.SetActive(false);
            if (em < curCarControl.bodyWheels.Length)
                curCarControl.bodyWheels[em].SetDisk(model);
            if (em == 0)
            {
                if (model.kind == DiskModel.Kind.DiskModel)
                    curCarControl.fourthWheelModels[em].diskModel.SetActive(true);
                else if (model.kind == DiskModel.Kind.DiskPolishing)
                    curCarControl.fourthWheelModels[em].DiskPolishingModel.SetActive(true);
                else if (model.kind == DiskModel.Kind.DiskTwoColor)
                    curCarControl.fourthWheelModels[em].DiskTwoColorModel.SetActive(true);
            }
            else
            {
                if (model.kind == DiskModel.Kind.DiskModel)
                    curCarControl.fourthWheelModels[em].diskModel.SetActive(true);
                else if (model.kind == DiskModel.Kind.DiskPolishing)
                    curCarControl.fourthWheelModels[em].DiskPolishingModel.SetActive(true);
                else if (model.kind == DiskModel.Kind.DiskTwoColor)
                    curCarControl.fourthWheelModels[em].DiskTwoColorModel.SetActive(true);
            }
            em++;
        }
        // The disk on show is the car's; it is put back at the next start once that kind is bought.
        SaveLoad.SetInt(_stats.GetName() + "Disk", (int)model.kind);
    }

    public void ByWheelAndDisk()
    {
        // One payment of Game.wheelOrDiskPrice unlocks all three disk kinds and the tyre together.
        if (_stats.Money >= _game.wheelOrDiskPrice)
        {
            // The three disk flags and the tyre flag are saved as 1 under the car's name before
            // the charge.
            SaveLoad.SetInt(_stats.GetName() + "Disc", 1);
            SaveLoad.SetInt(_stats.GetName() + "DiskPolish", 1);
            SaveLoad.SetInt(_stats.GetName() + "DiskTwoColor", 1);
            SaveLoad.SetInt(_stats.GetName() + "Tyre", 1);
            curCarControl.Money(-_game.wheelOrDiskPrice);
            // Hidden after the purchase so the flags are not bought twice.
            wheelAndDiskByButton.SetActive(false);
        }
    }

    /// <summary>
    /// The reward of the disk ad (BuyDiskForADS): the three disk kinds for the current car.
    /// </summary>
    public void ByDiskForADS()
    {
        // Unlike ByWheelAndDisk, the tyre flag is left as it was, so the wheel-and-disk buy button
        // can still show.
        SaveLoad.SetInt(_stats.GetName() + "Disc", 1);
        SaveLoad.SetInt(_stats.GetName() + "DiskPolish", 1);
        SaveLoad.SetInt(_stats.GetName() + "DiskTwoColor", 1);
    }

    public void ByCarAndTrailer(bool carOrTrailer)
    {
        if (carOrTrailer) //для тачки
        {
            // The car price is a fixed amount, checked against the global stats. The car bought is
            // the one on show.
            if (_stats.Money >= 1082928)
            {
                GameObject car = ShownCar;
                // The charge goes through the current car, then the car on show is marked
                // purchased and the purchase is reported with its price and the balance after the
                // charge.
                curCarControl.Money(-1082928);
                _worldModel.SetPurchased(car.name);
                _stats.BuyCar(car.name, 1082928, _stats.Money);
            }
        }
        else //для прицепа
        {
            // The trailer's current price is checked and charged, then reset to PriceOfTrailer,
            // which both price labels show and which is saved under the car's name plus
            // "moneyTrailer".
            if (_stats.Money >= curCarControl.PriceOfTrailerCurrent)
            {
                curCarControl.Money(-curCarControl.PriceOfTrailerCurrent);
                curCarControl.PriceOfTrailerCurrent = curCarControl.PriceOfTrailer;
                trailerSelectButton.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = curCarControl.PriceOfTrailerCurrent.ToString();
                trailerByButton.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = curCarControl.PriceOfTrailerCurrent.ToString();
                // The trailer bought is the one hitched through ConnectorPointWheel, identified by
                // its object name.
                _worldModel.SetPurchased(curCarControl.GetComponent<ConnectorPointWheel>().connectorBody.gameObject.name);
                SaveLoad.SetInt(curCarControl.GetComponent<Stats>().GetName() + "moneyTrailer", curCarControl.PriceOfTrailerCurrent);
                // The hitched trailer, bought, is shown.
                ActivateTrailer(curCarControl.GetComponent<ConnectorPointWheel>().connectorBody.gameObject, true);
                SwitchUIWhenTrailerBought();
            }
        }
    }

    /// <summary>
    /// The confirm-panel button runs the same purchase with the same flag.
    /// </summary>
    public void ByCarAndTrailerConfirm(bool carOrTrailer)
    {
        ByCarAndTrailer(carOrTrailer);
    }

    /// <summary>
    /// Stores the car that the dashboard, upgrades and garage actions act on.
    /// </summary>
    public void SetCar(CarControl carControl)
    {
        curCarControl = carControl;
    }

    /// <summary>
    /// The bought car's layout: buy button hidden, garage repair panel and description shown.
    /// </summary>
    public void SwitchUIWhenCarBought()
    {
        carByButton.SetActive(false);
        motorRepairPanelInGarage.SetActive(true);
        thisCarDescription.SetActive(true);
    }

    /// <summary>
    /// Hides both trailer buy buttons and shows the description.
    /// </summary>
    public void SwitchUIWhenTrailerBought()
    {
        trailerByButton.SetActive(false);
        carAndTrailerByButtonForConfirmPanel.SetActive(false);
        thisCarDescription.SetActive(true);
    }

    /// <summary>
    /// The unbought car's layout: buy button shown, repair panel and description hidden.
    /// </summary>
    public void ShowCarBuyButton()
    {
        carByButton.SetActive(true);
        motorRepairPanelInGarage.SetActive(false);
        thisCarDescription.SetActive(false);
    }

    /// <summary>
    /// Hides the car buy button, the repair panel and the description.
    /// </summary>
    public void ShowTrailerBuyButton()
    {
        carByButton.SetActive(false);
        motorRepairPanelInGarage.SetActive(false);
        thisCarDescription.SetActive(false);
    }

    // An unbought car on show while browsing in the garage; the current car stays the one driven.
    private GameObject _browsedCar;

    /// <summary>
    /// Falls back to the current car when nothing is being browsed, which needs curCarControl set.
    /// </summary>
    private GameObject ShownCar => _browsedCar != null ? _browsedCar : curCarControl.gameObject;

    // The car shown before a switch is hidden once another one is on show.
    private void HideIfSwitched(GameObject shown)
    {
        // When no case matched, ShownCar is still the same object and nothing is hidden.
        if (ShownCar != shown)
            shown.SetActive(false);
    }

    /// <summary>
    /// Cycles forward or back from the car on show. Some targets are always activated as bought and
    /// others only when the world model lists them as purchased, so an unbought target is shown for
    /// sale instead of becoming current.
    /// </summary>
    public void SwitchCar(bool fwd)
    {
        GameObject shown = ShownCar;
        if (fwd)
        {
            // The cycle is keyed by the name of the car on show. "Kamaz" and "KAMAZ" are separate
            // cases, and a name not listed activates nothing.
            switch (shown.name) //Выбираем, какая станет почти текущая машина
            {
                case "Jeep":
                    ActivateCar(_game.carPlayer_LAND_CRUISER.gameObject, true);
                    break;
                case "URAL":
                    ActivateCar(_game.carPlayer_AVANTO.gameObject, true);
                    break;
                case "Avanto":
                    ActivateCar(_game.carPlayer_PATRIOT.gameObject, _worldModel.IsPurchased(_game.carPlayer_PATRIOT.name));
                    break;
                case "DAF":
                    ActivateCar(_game.carPlayer_URAL.gameObject, true);
                    break;
                case "Kamaz":
                    ActivateCar(_game.carPlayer_KAMAZ_new.gameObject, _worldModel.IsPurchased(_game.carPlayer_KAMAZ_new.name));
                    break;
                case "KAMAZ":
                    ActivateCar(_game.carPlayer_DAF.gameObject, true);
                    break;
                case "Kamaz_new":
                    ActivateCar(_game.carPlayer_KAMAZ_EVRO3.gameObject, true);
                    break;
                case "Kamaz_EVRO3":
                    ActivateCar(_game.carPlayer_VOLVO_FH.gameObject, _worldModel.IsPurchased(_game.carPlayer_VOLVO_FH.name));
                    break;
                case "Cruiser":
                    ActivateCar(_game.carPlayer_HILUX.gameObject, _worldModel.IsPurchased(_game.carPlayer_HILUX.name));
                    break;
                case "PickUp":
                    ActivateCar(_game.carPlayer_NIVA.gameObject, _worldModel.IsPurchased(_game.carPlayer_NIVA.name));
                    break;
                case "Niva":
                    ActivateCar(_game.carPlayer_JEEP_WRANGLER_2020.gameObject, _worldModel.IsPurchased(_game.carPlayer_JEEP_WRANGLER_2020.name));
                    break;
                case "Jeep_new":
                    ActivateCar(_game.carPlayer_VOLVO_VNL.gameObject, _worldModel.IsPurchased(_game.carPlayer_VOLVO_VNL.name));
                    break;
                case "Volvo_VNL":
                    ActivateCar(_game.carPlayer_UAZ_469.gameObject, _worldModel.IsPurchased(_game.carPlayer_UAZ_469.name));
                    break;
                case "UAZ469":
                    ActivateCar(_game.carPlayer_TOYOTA_RAV4.gameObject, _worldModel.IsPurchased(_game.carPlayer_TOYOTA_RAV4.name));
                    break;
                case "RAV4":
                    ActivateCar(_game.carPlayer_GAZ66.gameObject, _worldModel.IsPurchased(_game.carPlayer_GAZ66.name));
                    break;
                case "Gazon":
                    ActivateCar(_game.carPlayer_JEEP_W.gameObject, _worldModel.IsPurchased(_game.carPlayer_JEEP_W.name));
                    break;
                case "LADA4x4":
                    ActivateCar(_game.carPlayer_LAND_CRUISER.gameObject, _worldModel.IsPurchased(_game.carPlayer_LAND_CRUISER.name));
                    break;
                default: break;
            }
            HideIfSwitched(shown);
        }
        else
        {
            switch (shown.name) //Выбираем, какая станет почти текущая машина
            {
                case "Jeep":
                    ActivateCar(_game.carPlayer_GAZON.gameObject, _worldModel.IsPurchased(_game.carPlayer_GAZON.name));
                    break;
                case "URAL":
                    ActivateCar(_game.carPlayer_JEEP.gameObject, true);
                    break;
                case "Avanto":
                    ActivateCar(_game.carPlayer_URAL.gameObject, true);
                    break;
                case "DAF":
                    ActivateCar(_game.carPlayer_KAMAZ.gameObject, true);
                    break;
                case "Kamaz":
                    ActivateCar(_game.carPlayer_AVANTO.gameObject, _worldModel.IsPurchased(_game.carPlayer_AVANTO.name));
                    break;
                case "KAMAZ":
                    ActivateCar(_game.carPlayer_KAMAZ.gameObject, true);
                    break;
                case "Kamaz_new":
                    ActivateCar(_game.carPlayer_DAF.gameObject, true);
                    break;
                case "Kamaz_EVRO3":
                    ActivateCar(_game.carPlayer_KAMAZ_new.gameObject, _worldModel.IsPurchased(_game.carPlayer_KAMAZ_new.name));
                    break;
                case "Cruiser":
                    ActivateCar(_game.carPlayer_KAMAZ_EVRO3.gameObject, true);
                    break;
                case "PickUp":
                    ActivateCar(_game.carPlayer_CRUISER.gameObject, true);
                    break;
                case "Niva":
                    ActivateCar(_game.carPlayer_PICKUP.gameObject, true);
                    break;
                case "Jeep_new":
                    ActivateCar(_game.carPlayer_JEEP_WRANGLER_2020.gameObject, _worldModel.IsPurchased(_game.carPlayer_JEEP_WRANGLER_2020.name));
                    break;
                case "Volvo_VNL":
                    ActivateCar(_game.carPlayer_JEEP_NEW.gameObject, _worldModel.IsPurchased(_game.carPlayer_JEEP_NEW.name));
                    break;
                case "UAZ469":
                    ActivateCar(_game.carPlayer_VOLVO_FH.gameObject, _worldModel.IsPurchased(_game.carPlayer_VOLVO_FH.name));
                    break;
                case "RAV4":
                    ActivateCar(_game.carPlayer_UAZ_469.gameObject, _worldModel.IsPurchased(_game.carPlayer_UAZ_469.name));
                    break;
                case "Gazon":
                    ActivateCar(_game.carPlayer_GAZ66.gameObject, _worldModel.IsPurchased(_game.carPlayer_GAZ66.name));
                    break;
                case "LADA4x4":
                    ActivateCar(_game.carPlayer_JEEP_W.gameObject, _worldModel.IsPurchased(_game.carPlayer_JEEP_W.name));
                    break;
                default: break;
            }
            HideIfSwitched(shown);
        }
    }

    /// <summary>
    /// Activates the car whose case label matches carName; the name is saved under "choosenCar"
    /// whether or not a case matched.
    /// </summary>
    public void SwitchCar(string carName)//переключает текущую машину на машину с названием carName
    {
        // The target is chosen by the passed name; an unknown name activates nothing.
        GameObject shown = ShownCar;
        switch (carName) //выбор, какая станет текущей машиной
        {
            case "Jeep":
                ActivateCar(_game.carPlayer_JEEP.gameObject, true);
                break;
            case "URAL":
                ActivateCar(_game.carPlayer_URAL.gameObject, true);
                break;
            case "Avanto":
                ActivateCar(_game.carPlayer_AVANTO.gameObject, _worldModel.IsPurchased(_game.carPlayer_AVANTO.name));
                break;
            case "DAF":
                ActivateCar(_game.carPlayer_DAF.gameObject, true);
                break;
            case "Kamaz":
                ActivateCar(_game.carPlayer_KAMAZ.gameObject, true);
                break;
            case "KAMAZ":
                ActivateCar(_game.carPlayer_KAMAZ.gameObject, true);
                break;
            case "Kamaz_new":
                ActivateCar(_game.carPlayer_KAMAZ_new.gameObject, _worldModel.IsPurchased(_game.carPlayer_KAMAZ_new.name));
                break;
            case "Kamaz_EVRO3":
                ActivateCar(_game.carPlayer_KAMAZ_EVRO3.gameObject, true);
                break;
            case "Cruiser":
                ActivateCar(_game.carPlayer_CRUISER.gameObject, true);
                break;
            case "PickUp":
                ActivateCar(_game.carPlayer_PICKUP.gameObject, true);
                break;
            case "Niva":
                ActivateCar(_game.carPlayer_NIVA.gameObject, true);
                break;
            case "Jeep_new":
                ActivateCar(_game.carPlayer_JEEP_NEW.gameObject, _worldModel.IsPurchased(_game.carPlayer_JEEP_NEW.name));
                break;
            case "Volvo_VNL":
                ActivateCar(_game.carPlayer_VOLVO_VNL.gameObject, _worldModel.IsPurchased(_game.carPlayer_VOLVO_VNL.name));
                break;
            case "UAZ469":
                ActivateCar(_game.carPlayer_UAZ_469.gameObject, _worldModel.IsPurchased(_game.carPlayer_UAZ_469.name));
                break;
            case "RAV4":
                ActivateCar(_game.carPlayer_TOYOTA_RAV4.gameObject, _worldModel.IsPurchased(_game.carPlayer_TOYOTA_RAV4.name));
                break;
            default: break;
        }

        HideIfSwitched(shown);
        SaveLoad.SetMultyString("choosenCar", carName);
    }

    void ActivateCar(GameObject car, bool isBought)//выбор новой текущей машины и действия с UI, когда она активна
    {
        // A bought car becomes the current one; other cars are then disabled, with null passed as
        // the exception. An unbought one is only on show, with its buy button.
        if (_browsedCar != null && _browsedCar != car)
            _browsedCar.SetActive(false);
        // Browsing always ends here and is set again only in the unbought branch.
        _browsedCar = null;
        if (isBought)
        {
            car.SetActive(isBought);
            _game.DisableNotActiveCars(null);
            carByButton.SetActive(false);
        }
        else
        {
            car.SetActive(true);
            _browsedCar = car;
            ShowCarBuyButton();
        }
    }

    /// <summary>
    /// Cycles the trailer from the car's params1.prefabType. Forward, TrailerOpen goes to
    /// TrailerVoice, which goes to TrailerRef and then back to TrailerOpen, while TrailerColor
    /// leads through Zerno, Pipes, Tube, Horse and Pallets to TrailerOpen. TrailerVoice is always
    /// activated as bought.
    /// </summary>
    public void SwitchTrailer(bool fwd)
    {
        if (fwd)
        {
            switch (curCarControl.params1.prefabType) //Выбираем, какой станет почти текущий прицеп
            {
                case "TrailerOpen":
                    ActivateTrailer(_game.trailerVoice, true);
                    break;
                case "TrailerRef":
                    ActivateTrailer(_game.trailerOpen, _worldModel.IsPurchased(_game.trailerOpen.name));
                    break;
                case "TrailerColor":
                    ActivateTrailer(_game.trailerZerno, _worldModel.IsPurchased(_game.trailerZerno.name));
                    break;
                case "TrailerVoice":
                    ActivateTrailer(_game.trailerRef, _worldModel.IsPurchased(_game.trailerRef.name));
                    break;
                case "TrailerZerno":
                    ActivateTrailer(_game.trailerPipes, _worldModel.IsPurchased(_game.trailerPipes.name));
                    break;
                case "TrailerPipes":
                    ActivateTrailer(_game.trailerTube, _worldModel.IsPurchased(_game.trailerTube.name));
                    break;
                case "TrailerTube":
                    ActivateTrailer(_game.trailerHorse, _worldModel.IsPurchased(_game.trailerHorse.name));
                    break;
                case "TrailerHorse":
                    ActivateTrailer(_game.trailerPallets, _worldModel.IsPurchased(_game.trailerPallets.name));
                    break;
                case "TrailerPallets":
                    ActivateTrailer(_game.trailerOpen, _worldModel.IsPurchased(_game.trailerOpen.name));
                    break;
                default:
                    break;
            }
            // prefabType still names the trailer switched away from, since it is updated only at
            // the end; that name goes to EnableObjectsWithTag, which is enabled and run with it.
            curCarControl.GetComponent<EnableObjectsWithTag>().tagNameForDisabling = curCarControl.params1.prefabType;
            curCarControl.GetComponent<EnableObjectsWithTag>().enabled = true;
            curCarControl.GetComponent<EnableObjectsWithTag>().EnableObjectsWithTagMethod(curCarControl.GetComponent<EnableObjectsWithTag>().tagNameForDisabling);
        }
        else
        {
            // Back to the trailer that the forward cycle comes from; TrailerZerno, which comes from
            // TrailerColor, goes back to the one before it.
            switch (curCarControl.params1.prefabType) //Выбираем, какой станет почти текущий прицеп
            {
                case "TrailerOpen":
                    ActivateTrailer(_game.trailerPallets, _worldModel.IsPurchased(_game.trailerPallets.name));
                    break;
                case "TrailerRef":
                    ActivateTrailer(_game.trailerVoice, true);
                    break;
                case "TrailerColor":
                    ActivateTrailer(_game.trailerRef, _worldModel.IsPurchased(_game.trailerRef.name));
                    break;
                case "TrailerVoice":
                    ActivateTrailer(_game.trailerOpen, _worldModel.IsPurchased(_game.trailerOpen.name));
                    break;
                case "TrailerZerno":
                    ActivateTrailer(_game.trailerRef, _worldModel.IsPurchased(_game.trailerRef.name));
                    break;
                case "TrailerPipes":
                    ActivateTrailer(_game.trailerZerno, _worldModel.IsPurchased(_game.trailerZerno.name));
                    break;
                case "TrailerTube":
                    ActivateTrailer(_game.trailerPipes, _worldModel.IsPurchased(_game.trailerPipes.name));
                    break;
                case "TrailerHorse":
                    ActivateTrailer(_game.trailerTube, _worldModel.IsPurchased(_game.trailerTube.name));
                    break;
                case "TrailerPallets":
                    ActivateTrailer(_game.trailerHorse, _worldModel.IsPurchased(_game.trailerHorse.name));
                    break;
                default:
                    break;
            }
            curCarControl.GetComponent<EnableObjectsWithTag>().tagNameForDisabling = curCarControl.params1.prefabType;
            curCarControl.GetComponent<EnableObjectsWithTag>().enabled = true;
            curCarControl.GetComponent<EnableObjectsWithTag>().EnableObjectsWithTagMethod(curCarControl.GetComponent<EnableObjectsWithTag>().tagNameForDisabling);
        }
        // The car takes the trailer switched to: its type, and the hitch that a purchase reads.
        if (_switchedTrailer != null)
        {
            // The new type is the trailer object's name, so trailer objects must be named like the
            // case labels for the next switch to match. When no case matched, the trailer from an
            // earlier switch is applied again.
            curCarControl.params1.prefabType = _switchedTrailer.name;
            curCarControl.GetComponent<ConnectorPointWheel>().connectorBody = _switchedTrailer.GetComponent<Rigidbody2D>();
        }
    }

    /// <summary>
    /// Shows the stats panel of the car's current trailer type; an unknown type leaves the shown
    /// panel as it is.
    /// </summary>
    public void SelectTrailer()
    {
        switch (curCarControl.params1.prefabType) //Выбираем, какой станет почти текущий прицеп
        {
            case "TrailerOpen":
                ActivateStats(_game.trailerOpenStats);
                break;
            case "TrailerRef":
                ActivateStats(_game.trailerRefStats);
                break;
            case "TrailerColor":
                ActivateStats(_game.trailerColorStats);
                break;
            case "TrailerVoice":
                ActivateStats(_game.trailerVoiceStats);
                break;
            case "TrailerZerno":
                ActivateStats(_game.trailerZernoStats);
                break;
            case "TrailerPipes":
                ActivateStats(_game.trailerPipesStats);
                break;
            case "TrailerTube":
                ActivateStats(_game.trailerTubeStats);
                break;
            case "TrailerHorse":
                ActivateStats(_game.trailerHorseStats);
                break;
            case "TrailerPallets":
                ActivateStats(_game.trailerPalletsStats);
                break;
            default:
                break;
        }
    }

    // The trailer that ActivateTrailer switched to last.
    private GameObject _switchedTrailer;

    /// <summary>
    /// Records the trailer even when it is not bought, so SwitchTrailer hitches it and a purchase
    /// finds it. A bought trailer is shown, saved under the car's name plus "prefabType", the buy
    /// button on the confirm panel is hidden and the mass is recomputed; an unbought one opens the
    /// confirm panel.
    /// </summary>
    void ActivateTrailer(GameObject car, bool isBought)
    {
        // A car on show but not bought gives way to the current one, which takes the trailer.
        if (_browsedCar != null)
            ActivateCar(curCarControl.gameObject, true);
        _switchedTrailer = car;
        if (isBought)
        {
            car.SetActive(true);
            SaveLoad.SetMultyString(curCarControl.name + "prefabType", car.name);
            _game.DisableNotActiveCars(null);
            carAndTrailerByButtonForConfirmPanel.SetActive(false);
            SetCurMass();
        }
        else
        {
            confirmPanel.SetActive(true);
        }
    }

    public void exitGarage(bool sendStat = true)
    {
        // The reverse camera script is optional on the camera object; it is re-enabled only when
        // present.
        reverseCameraControl reverseCamera = _game.cameraCarControl.gameObject.GetComponent<reverseCameraControl>();
        if (reverseCamera != null)
            reverseCamera.enabled = true;
        gameUI.SetActive(true);
        _game.cameraCarControl.camEnabled = true;
        _game.camEnabled = false;
        _game.SetPlace(false);
        // The car returns to its default place before the garage buttons are hidden.
        curCarControl.DefaultPlace();
        carByButton.SetActive(false);
        trailerByButton.SetActive(false);
        carAndTrailerByButtonForConfirmPanel.SetActive(false);
        // The selection is cleared so a later garage visit does not reuse it; a car on show but not
        // bought gives way to the current one.
        LastSelectedObtainedCarID = "";
        if (_browsedCar != null)
            ActivateCar(curCarControl.gameObject, true);
    }

    /// <summary>
    /// Switches the game to its garage place.
    /// </summary>
    public void EnterGarage()
    {
        _game.SetPlace(true);
    }

    /// <summary>
    /// Raises or lowers the main body only, which needs SetBodyControls to have set it.
    /// </summary>
    public void BodyUp(bool Up)
    {
        if (Up)
        {
            bodyControlMain.BodyUpAndDown(true);
        }
        else
        {
            bodyControlMain.BodyUpAndDown(false);
        }
    }

    /// <summary>
    /// The first call for a car marks its full drive purchased, switches to Parket, calls both
    /// drive methods and increments the saved "wheelDrive" counter. Then, unless the mode is Off,
    /// active selects On with full drive and inactive selects Parket with front drive: a first call
    /// with true therefore ends in On.
    /// </summary>
    public void SwitchWheelDriveFull(bool active)
    {
        if (!_worldModel.IsPurchased(_stats.GetName().ToLower() + "_wheel_drive"))
        {
            _worldModel.SetPurchased(_stats.GetName().ToLower() + "_wheel_drive");
            curCarControl.wheelModification = CarControl.WheelModification.Parket;

            curCarControl.WheelDriveFull();
            curCarControl.WheelDriveFwd();


            SaveLoad.SetInt(curCarControl.GetComponent<Stats>().GetName() + "wheelDrive", SaveLoad.GetInt(curCarControl.GetComponent<Stats>().GetName() + "wheelDrive") + 1);
        }

        if (curCarControl.wheelModification != CarControl.WheelModification.Off)
        {
            if (active)
            {
                curCarControl.wheelModification = CarControl.WheelModification.On;
                curCarControl.WheelDriveFull();
            }
            else
            {
                curCarControl.wheelModification = CarControl.WheelModification.Parket;
                curCarControl.WheelDriveFwd();
            }
        }
    }

    /// <summary>
    /// Leaves it to the bonus panel to decide whether to show.
    /// </summary>
    public void TryToShowBonusPanel()
    {
        bonusPanel.TryToShow();
    }

    /// <summary>
    /// With the flag on HeatControl leaves the heat unchanged.
    /// </summary>
    public void ToggleHeatControl(bool toggleOn)
    {
        curCarControl.heatControlCheat = toggleOn;
    }

    public GameObject buttonInTrailer;//кнопка груза в кузове/прицепе
    public GameObject newButtonInTrailer;//вторая кнопка прицепа (водитель за рулём)
    public Slider trailerSlider;//масса груза в прицепе
    /// <summary>
    /// The trailer stats panel currently shown, replaced by ActivateStats.
    /// </summary>
    private GameObject _shownTrailerStats;

    /// <summary>
    /// Passes the key to the injected localization provider.
    /// </summary>
    public string GetLocalization(string key)
    {
        return _localization.GetLocalization(key);
    }

    /// <summary>
    /// These trailer buttons are optional references, so each setter checks for null.
    /// </summary>
    public void SetActiveButtonInTrailrt(bool active)
    {
        if (buttonInTrailer != null)
            buttonInTrailer.SetActive(active);
    }

    public void SetActiveButtonInTrailrtWithNewActive(bool active)
    {
        if (newButtonInTrailer != null)
            newButtonInTrailer.SetActive(active);
    }

    /// <summary>
    /// Hides both trailer buttons.
    /// </summary>
    public void DeActiveButtonInTrailrt()
    {
        SetActiveButtonInTrailrt(false);
        SetActiveButtonInTrailrtWithNewActive(false);
    }

    /// <summary>
    /// Nobody is behind the wheel: the drive stops and the throttle button hides.
    /// </summary>
    public void StopButton()
    {
        play = false;
        maxPowerUi = 0f;
        // The trigger is optional, so a missing one is skipped.
        if (throttleButtonTrigger != null)
            throttleButtonTrigger.gameObject.SetActive(false);
    }

    /// <summary>
    /// Slider.value clamps to the slider's range, so a mass beyond its maximum pins it at the end.
    /// </summary>
    public void UpdateTrailerSlider(int mass)
    {
        if (trailerSlider != null)
            trailerSlider.value = mass;
    }

    /// <summary>
    /// Shows a rewarded video: onReward once it was watched, onCancel otherwise.
    /// </summary>
    public void ShowGlobalRewardVideo(Action onReward, Action onCancel)
    {
        // BeforeMotorRepairADS uses this with an empty cancel callback.
        _ads.ShowRewarded(onReward, onCancel);
    }

    /// <summary>
    /// Shows one trailer's stats panel in place of the one shown before.
    /// </summary>
    void ActivateStats(GameObject stats)
    {
        // Showing the same panel twice keeps it shown; passing null hides the previous one and
        // leaves none shown.
        if (_shownTrailerStats != null && _shownTrailerStats != stats)
            _shownTrailerStats.SetActive(false);
        _shownTrailerStats = stats;
        if (stats != null)
            stats.SetActive(true);
    }

    // Shows or hides the navigation arrow under the player's car.
    public void NavArrow(bool show)
    {
        // The player object is found by its "Player" tag on each call; with no player or no arrow
        // nothing changes.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // Inside this class NavArrow names the method, so global:: selects the type; true includes
        // inactive children, so a hidden arrow can be shown again.
        global::NavArrow arrow = player != null ? player.GetComponentInChildren<global::NavArrow>(true) : null;
        if (arrow != null)
            arrow.gameObject.SetActive(show);
    }
}
