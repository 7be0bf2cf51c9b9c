/*
 * Base class for tutorial scripts, providing helpers that coroutines poll each frame. ShowDialog
 * and ShowActIcon return true while waiting and false once on completion. _dialogWasClosed and
 * _actWasDid carry the close or tap event into that next call. Dialogs and icons are instantiated
 * from Resources prefabs.
 */
using Inherits;
using Other;
using UnityEngine;
using UnityEngine.UI;

namespace Tutorials
{
    public class TutorialManager : MonoBehaviour
    {
        protected RigidCamera RigidCamera;
        protected Transform TutorialCanvas;
        public Dialog Dialog;
        public FingerTapInfromer Icon;
        private bool _dialogWasClosed;
        private bool _actWasDid;

        private void Awake()
        {
            // Destroy takes effect at the end of the frame, so the lookups below still run when no
            // tutorial is needed.
            if (!GameManager.Instance.Storage.NeedTutorial)
                Destroy(gameObject);
            
            RigidCamera = FindObjectOfType<RigidCamera>();
            TutorialCanvas = FindObjectOfType<TutorialCanvas>().transform;
        }

        protected bool ShowDialog(string message, bool setDevilSkin = false)
        {
            // An open dialog means still waiting. The message and skin are used only on the call
            // that spawns the dialog.
            if (Dialog != null) return true;

            if (_dialogWasClosed)
            {
                _dialogWasClosed = false;
                return _dialogWasClosed;
            }

            var dialogPrefab = Resources.Load<GameObject>("Tutorials/Dialog");
            var dialog = Instantiate(dialogPrefab);

            dialog.transform.SetParent(TutorialCanvas, false);
            Dialog = dialog.GetComponent<Dialog>();
            Dialog.Message = message;
            Dialog.SetDevilSkin = setDevilSkin;
            // Closing clears Dialog and raises the flag, so the next call returns false once and a
            // later call would open a new dialog.
            Dialog.OnClosed += () =>
            {
                Dialog = null;
                _dialogWasClosed = true;
            };

            return true;
        }

        protected void ShowTargetIcon(Transform target, Vector2 rectPosition, bool flipX = false)
        {
            LoadIcon(target.transform, "target", rectPosition, flipX);
        }

        protected void ShowSwipeIcon(bool flipY = false)
        {
            LoadIcon(TutorialCanvas, "swipe", new Vector2(0, 0), false, flipY);
        }
        
        protected void ShowAimIcon()
        {
            LoadIcon(TutorialCanvas, "aim", new Vector2(0, 0));
        }

        protected bool ShowActIcon(Button target, Vector2 rectPosition, bool flipX = false)
        {
            // Keeps waiting while any icon is held, including one loaded by ShowTargetIcon or
            // ShowSwipeIcon.
            if (Icon != null) return true;

            if (_actWasDid)
            {
                // The listener is removed on the call after the tap, so a later ShowActIcon on the
                // same button adds a fresh single listener.
                target.onClick.RemoveListener(ListenTarget);
                _actWasDid = false;
                return _actWasDid;
            }

            LoadIcon(target.transform, "tap", rectPosition, flipX);
            target.onClick.AddListener(ListenTarget);

            return true;
        }

        private void ListenTarget()
        {
            Icon.Close();
            Icon = null;
            _actWasDid = true;
        }

        /// <summary>
        /// Each call replaces Icon with a new instance without closing the previous one.
        /// </summary>
        private void LoadIcon(Transform target, string animationName, Vector2 rectPosition, bool flipX = false, bool flipY = false)
        {
            var tapIconPrefab = Resources.Load<GameObject>("Tutorials/ActIcon");
            var tapIcon = Instantiate(tapIconPrefab);

            Icon = tapIcon.GetComponent<FingerTapInfromer>();
            Icon.Target = target;
            Icon.AnimationName = animationName;
            Icon.RectPosition = rectPosition;
            Icon.FlipX = flipX;
            Icon.FlipY = flipY;
        }
    }
}
