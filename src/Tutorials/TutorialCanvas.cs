/*
 * Empty marker component that TutorialManager finds to parent dialogs.
 */
using UnityEngine;

namespace Tutorials
{
    public class TutorialCanvas : MonoBehaviour { }
}
