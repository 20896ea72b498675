using UnityEngine;
using UnityEngine.UI;

namespace com.telrovex.debug
{
    /// <summary>
    /// Caption line between console cells.
    /// </summary>
    public class ConsoleHeader : MonoBehaviour
    {
        [SerializeField] private Text _label;

        public void Init(string label)
        {
            _label.text = label;
        }
    }
}
