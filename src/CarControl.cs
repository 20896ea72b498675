/*
 * Drives one car from the UI's pedal and keeps its fuel, cargo and effects. Each Update smooths a
 * speed figure from the wheel object's movement and passes a signed pedal power to Drive, which
 * first lets AutoDrive rescale the wheel powers, then clamps to maxPower, reapplies the current
 * gear through GearSwitch and sets WheelControl's powers by direction. curDrive carries that
 * direction between frames and also steers the smoke in SetParticleDirection. StartGame should run
 * first, since it sets the first gear, the fuel and the static bodyControl that Drive,
 * FreezeCarPos and CamControl use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public partial class CarControl : MonoBehaviour
{
    [Inject]
    private UI _ui;

    [Inject]
    private ISubscriptionManager _subscriptionManager;

    /// <summary>
    /// Last gear passed to GearSwitch; Drive reapplies it on each frame with non-zero power.
    /// </summary>
    public int curGear;

    /// <summary>
    /// 0 idle, 1 after positive power, -1 after negative; only Drive changes it.
    /// </summary>
    public int curDrive;

    [Tooltip("This is current fuel")]
    [SerializeField]
    private float curFuel;

    public LayerMask mask;

    public AudioSource engineSound;

    [Tooltip("minimal sound parameters")]
    public float minSoundPich;

    public float maxSoundPich;

    public float minSoundVolume;

    public float maxSoundVolume;

    [HideInInspector]
    public WheelControl wheelControl;

    [HideInInspector]
    public global::CarState carState;

    public Vector2 centerOfMass;

    public float curSpeed;

    private Vector2 oldPos;

    private Vector2 newPos;

    private TrailerControl trailerControl;

    /// <summary>
    /// Static, so it is shared by every car and by CamControl; StartGame sets it for the UI's
    /// current car.
    /// </summary>
    public static BodyControl bodyControl;

    /// <summary>
    /// False while driving and on returning to idle; equals ABS while coasting above speed 50.
    /// </summary>
    public bool breakDrive;

    public bool ABS;

    public ParticleSystem smokeForOverPower;

    public ParticleSystem standartSmoke;

    public ParticleSystem fire;

    public bool isMotorBroken;

    public float powerAutoDrive;

    public float speedAutoDrive;

    /// <summary>
    /// Drive stores the wheel minPower here when positive power meets direction -1.
    /// </summary>
    public float fullDrive;

    [HideInInspector]
    public float maxPower;

    /// <summary>
    /// Multiplies the UI pedal value in Update.
    /// </summary>
    public float maxBoost;

    /// <summary>
    /// Gear bonus of 0, 500 or 1000 added to the body's power share in Drive.
    /// </summary>
    public float standartBoost;

    /// <summary>
    /// Public access to curFuel, which OnApplicationQuit stores per car name.
    /// </summary>
    public float CurFuel
    {
        get
        {
            return this.curFuel;
        }
        set
        {
            this.curFuel = value;
        }
    }

    /// <summary>
    /// The wheels, the tank (the car's volume, a tenth more for each fuel upgrade level) with the fuel left at
    /// the last quit, and the first gear, as the gear slider starts. The current car takes its body for the UI
    /// and starts taking cargo on.
    /// </summary>
    public void StartGame()
    {
        this.wheelControl.StartGame();
        this.carState.fuelLvl = new CarData(base.name).FuelLvl;
        // For example maxFuel 100 at fuel level 2 gives 120.
        this.fuelTankVolume = this.carState.maxFuel * (1f + this.carState.fuelLvl * 0.1f);
        // With nothing saved the car starts with fuelStandart; OnApplicationQuit writes this key
        // back.
        this.curFuel = PlayerPrefs.GetFloat(base.name + FUEL_KEY, this.carState.fuelStandart);
        this.state = this.curFuel > 0f ? CarState.Alive : CarState.Dead;
        // Gear 1 also sets maxPower, which Drive and AutoDrive divide and clamp by.
        this.GearSwitch(1);
        if (this._ui.CurrentCarControl == this)
        {
            CarControl.bodyControl = base.GetComponentInChildren<BodyControl>(true);
            this._ui.SetBodyControls(CarControl.bodyControl);
            this.SetCurDrive(true);
        }
    }

    private void OnApplicationQuit()
    {
        PlayerPrefs.SetFloat(base.name + FUEL_KEY, this.curFuel);
    }

    /// <summary>
    /// Counts cargo by GameObject name over active children only: two Box and one Barrel give Box 2
    /// and Barrel 1.
    /// </summary>
    public Dictionary<string, int> GetCargoList()
    {
        Dictionary<string, int> dictionary = new Dictionary<string, int>();
        CargoControl[] componentsInChildren = base.GetComponentsInChildren<CargoControl>();
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            if (!dictionary.ContainsKey(componentsInChildren[i].name))
            {
                try
                {
                    dictionary.Add(componentsInChildren[i].name, 1);
                }
                catch
                {
                    Debug.LogError(string.Concat(new object[]
                    {
                        "<color=#FF0000>----ERROR!! Count of cargo:",
                        dictionary.Count,
                        " Name cargo:",
                        componentsInChildren[i].name,
                        "</color>"
                    }));
                }
            }
            else
            {
                // Raises the existing count for this name by one.
                Dictionary<string, int> dictionary2;
                Dictionary<string, int> dictionary3 = dictionary2 = dictionary;
                string name;
                string key = name = componentsInChildren[i].name;
                int num = dictionary2[name];
                dictionary3[key] = num + 1;
            }
        }
        return dictionary;
    }

    /// <summary>
    /// Builds one line per cargo name from its tier description, a space, the count and a newline;
    /// an empty result becomes the localized empty-trunk text.
    /// </summary>
    public string GetCargoDescription()
    {
        string text = string.Empty;
        Dictionary<string, int> cargoList = this.GetCargoList();
        using (Dictionary<string, int>.KeyCollection.Enumerator enumerator = cargoList.Keys.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                string text2 = enumerator.Current;
                // Keys are the cargo names, so the first cargo of that name supplies the description
                // tiers.
                CargoControl[] componentsInChildren = base.GetComponentsInChildren<CargoControl>();
                foreach (CargoControl cargoControl in componentsInChildren)
                {
                    if (text2 == cargoControl.name)
                    {
                        int num = 0;
                        // Steps past at most ten thresholds while the count exceeds each, so
                        // infoCounts may be read up to index 10: with thresholds 1, 3, 5 and four
                        // boxes, 4 > 1 and 4 > 3 but not 4 > 5, so tier 2 is used.
                        while (num < 10 && cargoList[text2] > cargoControl.infoCounts[num].count)
                        {
                            num++;
                        }
                        text = string.Concat(new object[]
                        {
                            text,
                            cargoControl.infoCounts[num].description,
                            " ",
                            cargoList[text2],
                            "\n"
                        });
                        break;
                    }
                }
            }
        }
        if (text == string.Empty)
        {
            text = this._ui.GetLocalization("locationUI.generalLocation.emptyTrunk");
        }
        return text;
    }

    /// <summary>
    /// Unlike GetCargoList, this includes inactive cargo.
    /// </summary>
    public bool HasCargoInCar(string id = "")
    {
        return base.GetComponentInChildren<CargoControl>(true) != null;
    }

    public void DestroyAllCargo()
    {
        CargoControl[] componentsInChildren = base.GetComponentsInChildren<CargoControl>(true);
        foreach (CargoControl cargoControl in componentsInChildren)
        {
            cargoControl.enabled = false;
            // DestroyImmediate removes each cargo at once, so cargo counts taken later in the same
            // frame no longer see it; inactive cargo is included too.
            UnityEngine.Object.DestroyImmediate(cargoControl.gameObject);
        }
    }

    /// <summary>
    /// Static bodies stop moving and ignore forces, and Dynamic ones resume; the frames, the first
    /// two to four wheels, any trailer bodies and the shared body switch together. Needs at least
    /// two wheels and bodyControl set.
    /// </summary>
    public void FreezeCarPos(bool freeze)
    {
        if (freeze)
        {
            this.wheelControl.frameLeft.bodyType = RigidbodyType2D.Static;
            this.wheelControl.frameRight.bodyType = RigidbodyType2D.Static;
            this.wheelControl.mWheels[0].collider.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            this.wheelControl.mWheels[1].collider.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            if (this.wheelControl.mWheels.Length > 2)
            {
                this.wheelControl.mWheels[2].collider.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            }
            if (this.wheelControl.mWheels.Length > 3)
            {
                this.wheelControl.mWheels[3].collider.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            }
            // Skipped when no trailerControl is assigned; Unity's bool conversion also treats a
            // destroyed one as missing.
            if (this.trailerControl)
            {
                this.trailerControl.bodyLeft.bodyType = RigidbodyType2D.Static;
                this.trailerControl.bodyRight.bodyType = RigidbodyType2D.Static;
            }
            CarControl.bodyControl.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        }
        else
        {
            this.wheelControl.frameLeft.bodyType = RigidbodyType2D.Dynamic;
            this.wheelControl.frameRight.bodyType = RigidbodyType2D.Dynamic;
            this.wheelControl.mWheels[0].collider.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            this.wheelControl.mWheels[1].collider.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            if (this.wheelControl.mWheels.Length > 2)
            {
                this.wheelControl.mWheels[2].collider.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            }
            if (this.wheelControl.mWheels.Length > 3)
            {
                this.wheelControl.mWheels[3].collider.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            }
            if (this.trailerControl)
            {
                this.trailerControl.bodyLeft.bodyType = RigidbodyType2D.Dynamic;
                this.trailerControl.bodyRight.bodyType = RigidbodyType2D.Dynamic;
            }
            CarControl.bodyControl.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        }
    }

    public void SmokeOverPower(int smoke)
    {
        if (smoke > 0)
        {
            this.smokeForOverPower.gameObject.SetActive(true);
        }
        else
        {
            this.smokeForOverPower.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Direction 1 points both smokes at 30 degrees on the positive x side, any other value at 150
    /// degrees on the negative side; Abs lets this run every frame without flipping back and forth.
    /// </summary>
    public void SetParticleDirection()
    {
        if (this.curDrive == 1)
        {
            this.smokeForOverPower.transform.localEulerAngles = new Vector3(0f, 0f, 30f);
            this.standartSmoke.transform.localEulerAngles = new Vector3(0f, 0f, 30f);
            this.smokeForOverPower.transform.localPosition = new Vector3(Mathf.Abs(this.smokeForOverPower.transform.localPosition.x), this.smokeForOverPower.transform.localPosition.y, this.smokeForOverPower.transform.localPosition.z);
            this.standartSmoke.transform.localPosition = new Vector3(Mathf.Abs(this.standartSmoke.transform.localPosition.x), this.standartSmoke.transform.localPosition.y, this.standartSmoke.transform.localPosition.z);
        }
        else
        {
            this.smokeForOverPower.transform.localEulerAngles = new Vector3(0f, 0f, 150f);
            this.standartSmoke.transform.localEulerAngles = new Vector3(0f, 0f, 150f);
            this.smokeForOverPower.transform.localPosition = new Vector3(-Mathf.Abs(this.smokeForOverPower.transform.localPosition.x), this.smokeForOverPower.transform.localPosition.y, this.smokeForOverPower.transform.localPosition.z);
            this.standartSmoke.transform.localPosition = new Vector3(-Mathf.Abs(this.standartSmoke.transform.localPosition.x), this.standartSmoke.transform.localPosition.y, this.standartSmoke.transform.localPosition.z);
        }
    }

    private void Update()
    {
        this.newPos = this.wheelControl.transform.position;
        // Moves curSpeed a sixtieth of the way toward 2500 times the frame's distance: 0.02 moved
        // gives a target of 50, so from 0 curSpeed becomes about 0.83.
        this.curSpeed = (Vector2.Distance(this.oldPos, this.newPos) * 2500f - this.curSpeed) / 60f + this.curSpeed;
        this.oldPos = this.newPos;
        // The pedal: UI's full-power button while the car is in play and alive, as power in UI's drive
        // direction.
        this.pressWay = this._ui.play && this.state == CarState.Alive ? this._ui.maxPowerUi : 0f;
        // Drive runs every frame, zero power included, because that path handles coasting and
        // return to idle.
        this.Drive(this.pressWay * this.maxBoost * this._ui.powerDrive);
        this.SetParticleDirection();
        this.EngineSound();
    }

    /// <summary>
    /// Pitch rises with the first wheel's rpmSound, and volume is its absolute value over 5: min 1,
    /// max 2 and rpmSound 2 give pitch 1.014 and volume 0.4.
    /// </summary>
    public void EngineSound()
    {
        if (this.engineSound)
        {
            this.engineSound.pitch = this.minSoundPich + this.wheelControl.mWheels[0].rpmSound / 1000f * (this.maxSoundPich - this.minSoundPich) * 7f;
            if (this.wheelControl.mWheels[0].rpmSound < 0f)
            {
                this.engineSound.volume = -this.wheelControl.mWheels[0].rpmSound / 5f;
            }
            else
            {
                this.engineSound.volume = this.wheelControl.mWheels[0].rpmSound / 5f;
            }
        }
    }

    /// <summary>
    /// Starts the body's EasyTakeRevivalArea coroutine on this component, or asks the body to stop
    /// it; either way bodyControl must be set.
    /// </summary>
    public void SetCurDrive(bool active)
    {
        if (active)
        {
            base.StartCoroutine(CarControl.bodyControl.EasyTakeRevivalArea());
        }
        else
        {
            CarControl.bodyControl.StopRevivalAreaCoroutine();
        }
    }

    public string GearSwitch(int gear)
    {
        string phrase = string.Empty;
        // The gear is kept: Drive applies it each frame. Gears outside 0 to 3 (7 is the automatic one)
        // change nothing here, so AutoDrive's settings stand; they still trigger a repaint.
        this.curGear = gear;
        // Gear 0 keeps the previous maxPower, so Drive's clamp still follows the last driving
        // gear.
        switch (gear)
        {
            case 0:
                this.standartBoost = 0f;
                this.wheelControl.speedRot = 0f;
                phrase = this._ui.GetLocalization("hud.gear.neutral");
                break;
            case 1:
                this.standartBoost = 0f;
                this.maxPower = this.wheelControl.backPower;
                this.wheelControl.speedRot = 800f;
                phrase = this._ui.GetLocalization("hud.gear.first");
                break;
            case 2:
                this.standartBoost = 500f;
                this.maxPower = this.wheelControl.maxPower;
                this.wheelControl.speedRot = 900f;
                phrase = this._ui.GetLocalization("hud.gear.second");
                break;
            case 3:
                this.standartBoost = 1000f;
                this.maxPower = this.wheelControl.maxPower;
                this.wheelControl.speedRot = 900f;
                phrase = this._ui.GetLocalization("hud.gear.third");
                break;
        }
        // Fires on every call, and Drive calls GearSwitch on each frame with power, so subscribers
        // repaint that often.
        this._subscriptionManager.Trigger(Evt.REPAINT_ADAPTABLES);
        return phrase;
    }

    /// <summary>
    /// Within maxPower, maps power onto the wheel's backPower range, from a ninth at zero to the
    /// full value at maxPower, with 100 more when any active cargo is aboard: backPower 900,
    /// maxPower 900 and power 450 without cargo give Lerp(100, 900, 0.5) = 500. Both wheel powers
    /// take the result.
    /// </summary>
    public string AutoDrive(float power)
    {
        string phrase = string.Empty;
        if (Mathf.Abs(power) <= this.maxPower)
        {
            this.wheelControl.speedRot = this.speedAutoDrive;
            CargoControl[] componentsInChildren = base.GetComponentsInChildren<CargoControl>();
            if (power > 0f)
            {
                if (componentsInChildren.Length == 0)
                {
                    power = Mathf.Lerp(this.wheelControl.backPower / 9f, this.wheelControl.backPower, power / this.maxPower);
                }
                else
                {
                    power = Mathf.Lerp((this.wheelControl.backPower + 100f) / 9f, this.wheelControl.backPower + 100f, power / this.maxPower);
                }
            }
            else if (componentsInChildren.Length == 0)
            {
                power = Mathf.Lerp(-(this.wheelControl.backPower / 9f * this.powerAutoDrive), -this.wheelControl.backPower * this.powerAutoDrive, -power / this.maxPower);
            }
            else
            {
                power = Mathf.Lerp(-((this.wheelControl.backPower + 100f) / 9f), -(this.wheelControl.backPower + 100f), -power / this.maxPower);
            }
            this.wheelControl.minPower = power;
            this.wheelControl.maxPower = power;
        }
        else
        {
            // Beyond maxPower only the rotation speed and the returned gear name change: 900 up to
            // twice maxPower, 950 above.
            if (Mathf.Abs(power) <= this.maxPower * 2f)
            {
                this.wheelControl.speedRot = 900f;
                phrase = this._ui.GetLocalization("hud.gear.second");
            }
            else
            {
                this.wheelControl.speedRot = 950f;
                phrase = this._ui.GetLocalization("hud.gear.third");
            }
            this.wheelControl.maxPower = this.wheelControl.maxPower;
            this.wheelControl.minPower = this.wheelControl.maxPower;
        }
        return phrase;
    }

    public void Drive(float power)
    {
        // A broken motor counts as zero pedal, so the car coasts and comes to idle as below.
        if (this.isMotorBroken)
        {
            power = 0f;
        }
        // AutoDrive sees the unclamped power and its gear name is dropped; GearSwitch below resets
        // speedRot for gears 0 to 3.
        this.AutoDrive(power);
        if (power != 0f)
        {
            // For example 1500 with maxPower 900 becomes 900, and -1500 becomes -900.
            if (Mathf.Abs(power) > this.maxPower)
            {
                if (power > 0f)
                {
                    power = this.maxPower;
                }
                else
                {
                    power = -this.maxPower;
                }
            }
            this.GearSwitch(this.curGear);
            // From idle the direction is set opposite to the pedal so the checks below flip it in
            // the same call: positive power goes 0, -1, 1 (minPower is 0, so no ramp), negative
            // goes 0, 1, -1.
            if (this.curDrive == 0)
            {
                this.wheelControl.minPower = 0f;
                if (power > 0f)
                {
                    CarControl.bodyControl.fixTimeAfterCameBack = true;
                    this.curDrive = -1;
                }
                else
                {
                    CarControl.bodyControl.StopFixAfterComeBackCoroutine();
                    this.curDrive = 1;
                }
                this.SmokeOverPower(1);
                this.Fuel(Mathf.Abs(power));
            }
            else if (Mathf.Abs(power) == this.maxPower && this.engineSound)
            {
                this.engineSound.pitch = 2f;
                this.engineSound.volume = 0.3f;
            }
            // Positive pedal in direction -1: fullDrive takes minPower and the body's
            // FixAfterComeBack coroutine is restarted; while minPower is above zero it drops by
            // 2000 per second, about 33.3 per frame at 60 frames per second, and direction 1 is
            // taken once it is not.
            if (power > 0f && this.curDrive == -1)
            {
                this.fullDrive = this.wheelControl.minPower;
                CarControl.bodyControl.StopFixAfterComeBackCoroutine();
                base.StartCoroutine(CarControl.bodyControl.FixAfterComeBack());
                if (this.wheelControl.minPower > 0f)
                {
                    this.wheelControl.minPower -= 2000f * Time.deltaTime;
                }
                else
                {
                    this.SmokeOverPower(0);
                    this.curDrive = 1;
                }
            }
            // Negative pedal in direction 1 flips at once, with no ramp.
            if (power < 0f && this.curDrive == 1)
            {
                this.wheelControl.minPower = 0f;
                this.SmokeOverPower(0);
                this.curDrive = -1;
            }
            if (power > 0f)
            {
                // Forward drive: the body share is (power + standartBoost)/10, so 800 in gear 2
                // gives 130; both wheel powers become Fuel(power) plus backPower.
                if (this.curDrive == 1)
                {
                    this.wheelControl.maxPower = this.Fuel(power) + this.wheelControl.backPower;
                    this.wheelControl.bodyControlMaxPower = (power + this.standartBoost) / 10f;
                    this.wheelControl.minPower = this.wheelControl.maxPower;
                    this.breakDrive = false;
                }
                else if (power < 0f)
                {
                    CarControl.bodyControl.StopFixAfterComeBackCoroutine();
                    this.wheelControl.minPower += 4000f * Time.deltaTime;
                    if (this.wheelControl.minPower > this.fullDrive)
                    {
                        this.curDrive = 1;
                        this.SmokeOverPower(0);
                    }
                    this.wheelControl.maxPower = this.Fuel(power) + this.wheelControl.backPower;
                    this.wheelControl.bodyControlMaxPower = (Mathf.Abs(power) + this.standartBoost) / 10f;
                    this.breakDrive = this.ABS;
                }
            }
            else if (power < 0f)
            {
                // Reverse drive: the body share is (power - standartBoost)/10, so -800 in gear 2
                // gives -130; the wheel powers take Fuel(power) without backPower.
                if (this.curDrive == -1)
                {
                    this.wheelControl.maxPower = this.Fuel(power);
                    this.wheelControl.minPower = this.wheelControl.maxPower;
                    this.wheelControl.bodyControlMaxPower = (power - this.standartBoost) / 10f;
                    this.breakDrive = false;
                }
                else if (power > 0f)
                {
                    this.wheelControl.minPower -= 4000f * Time.deltaTime;
                    if (this.wheelControl.minPower < -this.fullDrive)
                    {
                        this.curDrive = -1;
                        this.SmokeOverPower(0);
                    }
                    this.wheelControl.maxPower = this.Fuel(power);
                    this.wheelControl.bodyControlMaxPower = (power - this.standartBoost) / 10f;
                    this.breakDrive = this.ABS;
                }
            }
            // A car without an engine sound drives on silently, as elsewhere.
            if (this.engineSound && !this.engineSound.isPlaying)
            {
                this.engineSound.Play();
            }
            // The frame's final smoke state: wheel power above 1000 in either direction without
            // ABS shows smoke, overriding the SmokeOverPower calls above.
            if (Mathf.Abs(this.wheelControl.maxPower) > 1000f && !this.ABS)
            {
                this.SmokeOverPower(1);
            }
            else
            {
                this.SmokeOverPower(0);
            }
        }
        else
        {
            this.wheelControl.minPower = 0f;
            if (this.engineSound)
            {
                if (this.engineSound.isPlaying)
                {
                    this.engineSound.Stop();
                }
            }
            this.SmokeOverPower(0);
            this.breakDrive = this.ABS;
            // Coasting above 50 (curSpeed is never negative) applies a braking minPower of -10000 in
            // direction 1 and 10000 in direction -1; otherwise everything resets to neutral.
            if (this.curSpeed > 50f && this.curDrive == 1)
            {
                this.wheelControl.speedRot = 900f;
                this.wheelControl.minPower = -10000f;
            }
            else if (this.curSpeed > 50f && this.curDrive == -1)
            {
                this.wheelControl.speedRot = 900f;
                this.wheelControl.minPower = 10000f;
            }
            else
            {
                // Slow coasting returns to idle, so the next pedal press goes through the
                // from-idle flip above.
                this.wheelControl.maxPower = 0f;
                this.wheelControl.minPower = 0f;
                this.wheelControl.bodyControlMaxPower = 0f;
                this.wheelControl.speedRot = 0f;
                this.curDrive = 0;
                this.SmokeOverPower(0);
                this.breakDrive = false;
            }
        }
    }
}
