// The ads and shop part of the scene.
using System.Collections.Generic;
using UnityEngine;

public sealed partial class TruckersScene
{
    partial void BuildShop(List<GameObject> roots)
    {
        Place(roots, "Services/AdsChecker", typeof(AdsChecker));
    }

    partial void FinishShop()
    {
    }
}
