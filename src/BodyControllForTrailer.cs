/*
 * Handles trailer cargo. Cargo that enters the trailer's trigger is parented to
 * triggerForCargoParent, the trigger's child count sets curMass, and the mass picks the torque
 * given to every wheel joint motor. StaticCargo releases all scene cargo whose container is that
 * trigger object and restores its physics. The mass limit comes from the TrailerState fetched in
 * Start, so OverMass needs Start to have run.
 */
using System.Linq;
using UnityEngine;

public class BodyControllForTrailer : MonoBehaviour
{
    public int curMass;
    public ContactFilter2D filter;
    private Collider2D[] cargos;
    public BoxCollider2D triggerForCargoParent;
    TrailerState trailerState;
    public JointMotor2D jointMotor;
    public int standardMassTorque;
    public int overMassTorque;
    public UI UI;

    public void Start()
    {
        trailerState = GetComponent<TrailerState>();
    }
    public void StaticCargo(RigidbodyConstraints2D rigidbodyConstraints2D)
    {
        var states = FindObjectsOfType<CargoState>();
        // Cargo is found by container rather than by parent, so cargo held by other bodies is left
        // alone.
        var ourCargo = states.Where(x => x.container == triggerForCargoParent.gameObject);
        // BUG-4176: remove the static cargo from the car as well
        foreach (CargoState cargo in ourCargo)
        {
            cargo.transform.parent = null;
            cargo.container = null;
            cargo.isTaken = false;
            // Released cargo gets model typeC and dynamic physics, and its odometers and colliders
            // are enabled again.
            cargo.curModel = CargoState.enModel.typeC;
            Rigidbody2D rig = cargo.transform.GetComponent<Rigidbody2D>();
            rig.constraints = rigidbodyConstraints2D;
            rig.isKinematic = false;
            foreach (var odo in cargo.gameObject.GetComponentsInChildren<OdometerControl>()) {
                odo.enabled = true;
            }
            foreach (var col in cargo.gameObject.GetComponentsInChildren<Collider2D>())
            {
                col.enabled = true;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "TriggerForCargo")
        {
            // The tagged collider must carry CargoState itself, so the trigger and the cargo are
            // the same object.
            var cargoStateObject = collision.GetComponent<CargoState>();
            if (cargoStateObject != null)
            {               
                triggerForCargoParent.gameObject.SetActive(true);
                cargoStateObject.transform.parent = triggerForCargoParent.transform;
                cargoStateObject.transform.position = triggerForCargoParent.transform.position + new Vector3(triggerForCargoParent.offset.x, triggerForCargoParent.offset.y, 0);
                
                cargoStateObject.isTaken = true;
                CargoParentUpdate();
            }
        }
    } 
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "TriggerForNextRigidbody")
        {
        }
        if (collision.tag == "TriggerForCargo")
        {
        }
    }
    void OnDestroy() {
    }

    public void CargoParentUpdate()
    {
        // Each child beyond the first counts 10, whatever the cargo weighs: 4 children give 30.
        this.curMass = (this.triggerForCargoParent.transform.childCount - 1) * 10; 
        this.UI.UpdateTrailerSlider(this.curMass);
        this.OverMass();
    }
    /// <summary>
    /// The trailer's wheels hold with the standard torque, or the over-mass one past the trailer's mass limit.
    /// </summary>
    public void OverMass()
    {
        // The limit must be exceeded: a mass equal to maxMass keeps the standard torque.
        this.jointMotor.maxMotorTorque = this.curMass > this.trailerState.maxMass ? this.overMassTorque : this.standardMassTorque;
        foreach (WheelJoint2D wheel in GetComponentsInChildren<WheelJoint2D>())
            wheel.motor = this.jointMotor;
    }
}
