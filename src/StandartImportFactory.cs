/*
 * Pulls standard cargo off an incoming IE carrier into this object's ExportFactory when auto-take
 * is on. OnTriggerEnter2D runs on physics contact. GetConveerCargo replays it by hand for every
 * collider now overlapping the conveer box, so cargo already lying there is picked up too. A match
 * claims the factory for standard mode, hands the cargo to the factory's Acargo slot and destroys
 * the carrier. When stats or the Respect panel are on, it also raises their counters.
 */
using System.Collections.Generic;
using UnityEngine;

public class StandartImportFactory : MonoBehaviour
{
    /// <summary>
    /// Supplies the auto-take switch, the stat manager and the stat and respect lists whose first
    /// entries are raised for each accepted cargo.
    /// </summary>
    public CargoControl cargoControl;

    /// <summary>
    /// Area scanned by GetConveerCargo for carriers that are already in contact.
    /// </summary>
    public BoxCollider2D conveer;

    /// <summary>
    /// Passed to Physics2D.OverlapCollider to decide which overlapping colliders come back.
    /// </summary>
    public ContactFilter2D filter2D;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Nothing is taken unless auto-take is open and the factory is idle or already in standard
        // mode; any other mode blocks it.
        if (cargoControl.openAutoTakeCargo)
            if ((GetComponent<ExportFactory>().rezhim == ExportFactory.Rezhim.nothing) || (GetComponent<ExportFactory>().rezhim == ExportFactory.Rezhim.standart))
            {

                // Carriers are recognised by their instantiated clone name, so an IE object with
                // another name is ignored.
                if (collision.transform.gameObject.name == "IE(Clone)")
                {
                    // The first carrier to arrive switches an idle factory to standard mode, even
                    // if its cargo is rejected further down.
                    if (GetComponent<ExportFactory>().rezhim == ExportFactory.Rezhim.nothing)
                        GetComponent<ExportFactory>().rezhim = ExportFactory.Rezhim.standart;

                    var IEfactory = transform.GetComponent<ExportFactory>();

                    if (IEfactory.canImport)
                    {
                        var IE = collision.transform.GetComponent<IE>();

                        if (IE.rezhim == IE.Rezhim.cargo)
                        {
                            // Cargo is accepted only when it is standard and its subtype equals
                            // the factory's buildType.
                            if (IE.cargo.GetComponent<CargoItem>().cargoType == CargoItem.CargoType.standart && IE.cargo.GetComponent<CargoItem>().standartCargoType == IEfactory.buildType)
                            {
                                // The factory keeps the cargo object while only the carrier is
                                // destroyed; IE stays readable for the rest of this method because
                                // Unity defers Destroy to the end of the frame.
                                IEfactory.Acargo = IE.cargo;
                                Destroy(collision.transform.gameObject);

                                IE.cargo.GetComponent<CargoItem>().isMovingToFactory = true;
                                IE.cargo.GetComponent<CargoItem>().cargoControl = cargoControl;

                                if (cargoControl.statManager.isActiveAndEnabled)
                                {
                                    // Counted only for cargo flagged as having come by IE carrier.
                                    if (IE.cargo.GetComponent<CargoItem>().isMovingToFactory && IE.cargo.GetComponent<CargoItem>().IE == true)
                                    {
                                        cargoControl.statForChecking[0].GetComponent<Stat>().standartPutInStat++;
                                        cargoControl.statManager.UpdateStat();
                                    }
                                }

                                if (UIControl.Respect)
                                {
                                    if (IE.cargo.GetComponent<CargoItem>().isMovingToFactory && IE.cargo.GetComponent<CargoItem>().IE == true)
                                    {
                                        cargoControl.respect[0].GetComponent<DoRespect>().standartPutIn++;
                                        cargoControl.respect[0].GetComponent<DoRespect>().Do();
                                    }
                                }

                            }
                        }
                    }
                }
            }
    }

    public void GetConveerCargo()
    {
        if (GetComponent<ExportFactory>().rezhim == ExportFactory.Rezhim.nothing || GetComponent<ExportFactory>().rezhim == ExportFactory.Rezhim.standart)
        {
            var results = new List<Collider2D>();

            Physics2D.OverlapCollider(conveer, filter2D, results);

            // Each overlapped collider goes through the same checks as a real trigger contact,
            // which filter out anything that is not a carrier.
            foreach (var collider in results)
                OnTriggerEnter2D(collider);
        }
    }
}
