/*
 * Shows the house's import area from the spawned cargo list, matched by ID, and refreshes it on
 * every CargoUpdated signal while enabled. A shadow marks each part with no spawned cargo, and a
 * part's model shows while its cargo lies on the map. ImportHome starts a physics-timed routine
 * that places every cargo overlapping the main trigger onto this object. The routine then pushes
 * up to three bodies out of the push area in a fan.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using DG.Tweening;

// взаимодействие с импортом вокруг дома
public class HomeImport : MonoBehaviour
{
    [Inject] private ICargosInGameProvider _cargosInGameProvider;
    [Inject] private SignalBus SignalBus;

    /// <summary>
    /// The map dot this import stands at, and the routes from it: each to a target dot by a road
    /// path, direct when the road leads straight there.
    /// </summary>
    public string playerDot;
    public List<Path> path = new List<Path>();
    public bool isGossip;

    /// <summary>
    /// Marked Serializable so Unity can store and edit the route list in the inspector.
    /// </summary>
    [Serializable]
    public class Path
    {
        public string target;
        public string path;
        public bool direct;

        public Path(string target, string path, bool direct)
        {
            this.target = target;
            this.path = path;
            this.direct = direct;
        }
    }

    public BoxCollider2D trigger;
    public BoxCollider2D pushTrigger;

    public GameObject shadowWall;
    public GameObject shadowFoundation;
    public GameObject shadowRoof;

    public GameObject wall;
    public GameObject foundation;
    public GameObject roof;

    public ContactFilter2D filter2D;
    public ContactFilter2D pushFilter;

    // Cargo IDs: cargo names without "(Clone)".
    private const string FOUNDATION = "foundation";
    private const string WALL = "wall";

    private const string ROOF = "roof";

    /// <summary>
    /// The order matters: OpenBuilding reads index 0 as foundation, 1 as wall and 2 as roof.
    /// </summary>
    private readonly string[] _buildingCargoIDs = new string[] { FOUNDATION, WALL, ROOF };

    private void OnEnable()
    {
        // The matching unsubscribe in OnDisable keeps a re-enabled object from handling each
        // signal twice.
        SignalBus.Subscribe<CargoUpdated>(OnUpdateBuildingInfo);
    }

    private void OnDisable()
    {
        SignalBus.Unsubscribe<CargoUpdated>(OnUpdateBuildingInfo);
    }

    private void OnUpdateBuildingInfo()
    {
        OpenBuilding();
    }

    public void OpenBuilding()
    {
        // A shadow shows only while no spawned cargo with that ID exists at all, whatever its
        // state.
        shadowWall.SetActive(!_cargosInGameProvider.SpawnedCargos.Exists(x => _buildingCargoIDs[1] == x.ID));
        shadowFoundation.SetActive(!_cargosInGameProvider.SpawnedCargos.Exists(x => _buildingCargoIDs[0] == x.ID));
        shadowRoof.SetActive(!_cargosInGameProvider.SpawnedCargos.Exists(x => _buildingCargoIDs[2] == x.ID));

        // cargo imports on wall
        switch (_cargosInGameProvider.SpawnedCargos.Find(x => x.ID == WALL)?.State)
        {
            // The switch is on a nullable state, so a missing cargo gives null and matches no
            // case. In that case, and for any state not listed, the model keeps its current
            // visibility.
            case CargoStates.OnMap:
                wall.SetActive(true);
                break;
            case CargoStates.Picked:
            case CargoStates.None:
                wall.SetActive(false);
                break;
        }

        // cargo imports on foundation
        switch (_cargosInGameProvider.SpawnedCargos.Find(x => x.ID == FOUNDATION)?.State)
        {
            case CargoStates.OnMap:
                foundation.SetActive(true);
                break;
            case CargoStates.Picked:
            case CargoStates.None:
                foundation.SetActive(false);
                break;
        }

        // cargo imports on roof
        switch (_cargosInGameProvider.SpawnedCargos.Find(x => x.ID == ROOF)?.State)
        {
            case CargoStates.OnMap:
                roof.SetActive(true);
                break;
            case CargoStates.Picked:
            case CargoStates.None:
                roof.SetActive(false);
                break;
        }
    }

    public void ImportHome()
    {
        StartCoroutine(PushCarFromBuildingPlace());
    }

    IEnumerator PushCarFromBuildingPlace()
    {
        List<Collider2D> results = new List<Collider2D>();

        // Waits for a physics step before querying, so the overlap reflects current collider
        // positions.
        yield return new WaitForFixedUpdate();

        trigger.OverlapCollider(filter2D, results);

        // Imports one overlapping cargo per fixed step. The null test skips colliders destroyed
        // during those waits.
        for (int i = 0; i < results.Count; i++)
        {
            yield return new WaitForFixedUpdate();
            if (results[i] != null)
            {
                ImportCargosForBuildHouse(results[i].gameObject);
            }
        }

        List<Collider2D> results1 = new List<Collider2D>();

        yield return new WaitForFixedUpdate();
        pushTrigger.OverlapCollider(pushFilter, results1);
        yield return new WaitForFixedUpdate();

        if (results1.Count == 0)
        {
            yield break;
        }

        // Clearing isKinematic lets physics move the body by the velocity set next. The first body
        // goes straight along this object's up direction at speed 6.
        results1[0].attachedRigidbody.isKinematic = false;
        results1[0].attachedRigidbody.velocity = gameObject.transform.up.normalized * 6;

        Vector2 result = gameObject.transform.up.normalized * 6;

        if (results1.Count > 1)
        {
            results1[1].attachedRigidbody.isKinematic = false;
            // Rotates the base velocity by 5π/12 rad (75°) with the 2D rotation matrix, which
            // keeps the speed at 6. For up = (0,1), the base (0,6) becomes about (−5.80, 1.55).
            results1[1].attachedRigidbody.velocity = new Vector2(result.x * (float)Math.Cos((Math.PI * 5) / 12) - result.y * (float)Math.Sin((Math.PI * 5) / 12), (float)(result.x * Math.Sin((Math.PI * 5) / 12) + result.y * Math.Cos((Math.PI * 5) / 12)));
        }

        if (results1.Count > 2)
        {
            results1[2].attachedRigidbody.isKinematic = false;
            // Applies the same rotation by −75°, so the third body leaves on the mirrored side,
            // about (5.80, 1.55) in that example. Bodies past the third are not pushed.
            results1[2].attachedRigidbody.velocity = new Vector2(result.x * (float)Math.Cos((-Math.PI * 5) / 12) - result.y * (float)Math.Sin((-Math.PI * 5) / 12), (float)(result.x * Math.Sin((-Math.PI * 5) / 12) + result.y * Math.Cos((-Math.PI * 5) / 12)));
        }

        results1.Clear();
    }

    public void ImportCargosForBuildHouse(GameObject cargo)
    {
        // The cargo whose collider this is (none: nothing is imported) is placed on the house.
        var imported = cargo != null ? cargo.GetComponentInParent<CargoInGame>() : null;
        if (imported != null)
        {
            // Reparenting makes the cargo follow this object's transform.
            imported.transform.SetParent(transform);
            imported.ActivateImport();
        }
    }
}
