// Stand-in for QuickEngine (namespace QuickEngine.Extensions), shipped with DoozyUI: the
// RectTransform size and Vector2 extensions the scripts call.
using UnityEngine;

namespace QuickEngine.Extensions
{
    public static class RectTransformExtensions
    {
        public static float GetHeight(this RectTransform rectTransform)
        {
            return rectTransform.sizeDelta.y;
        }

        public static void SetWidth(this RectTransform rectTransform, float width)
        {
            rectTransform.sizeDelta = new Vector2(width, rectTransform.sizeDelta.y);
        }
    }

    public static class Vector2Extensions
    {
        // Returns the changed copy; the vector it is called on is unchanged.
        public static Vector2 SetY(this Vector2 vector, float y)
        {
            vector.y = y;
            return vector;
        }
    }
}
