/*
 * On Awake, binds this Canvas to the main camera and the "TutorUI" sorting layer.
 */
using UnityEngine;

namespace Other
{
    public class AdLoaderCanvas : MonoBehaviour
    {
        private Canvas _canvas;

        private void Awake()
        {
            _canvas = GetComponent<Canvas>();

            _canvas.worldCamera = Camera.main;
            _canvas.sortingLayerName = "TutorUI";
        }
    }
}
