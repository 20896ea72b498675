using UnityEngine;

/// <summary>
/// The garage's home menu: gives the tyre selector of the current car and shows the tyre list.
/// </summary>
public class HomeMenuController : MonoBehaviour
{
    [SerializeField] private GameObject _tireList;

    /// <summary>
    /// The SelectTire on the current car, else the one under the passed wheel menu.
    /// </summary>
    public SelectTire GetCurSelectTire(WheelMenu menu)
    {
        Game game = FindObjectOfType<Game>();
        SelectTire select = game != null && game.CurrentCar != null ? game.CurrentCar.GetComponentInChildren<SelectTire>(true) : null;
        return select != null ? select : menu.GetComponentInChildren<SelectTire>(true);
    }

    public void ActivateTireList()
    {
        if (_tireList != null)
            _tireList.SetActive(true);
    }
}
