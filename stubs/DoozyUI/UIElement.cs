// Stand-in for DoozyUI (namespace DoozyUI): UIElement, whose Show activates its GameObject and
// records it as visible (no show animation).
using UnityEngine;

namespace DoozyUI
{
    public class UIElement : MonoBehaviour
    {
        public bool isVisible { get; private set; }

        public void Show(bool instantAction)
        {
            gameObject.SetActive(true);
            isVisible = true;
        }
    }
}
