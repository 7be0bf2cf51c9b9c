/*
 * Runs the first-play tutorial as a chain of coroutines, InParadise then InHell, InStore and
 * InSelect, each starting the next when it ends. Every step polls ShowDialog or ShowActIcon once
 * per frame; these return true while a dialog is open or a highlighted button is untapped, and
 * false once that is done. Start seeds storage with tutorial values and activates all five Hide
 * objects, and EnableButton later leaves exactly one of them inactive at a time. InSelect finally
 * clears the tutorial flag, resets scores and coins, and saves.
 */
using DevilStore;
using Inherits;
using Limb;
using Other;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Tutorials
{
    public class LimbManager : TutorialManager
    {
        /// <summary>
        /// Found once in Start. HellPoint and SelectPoint are the camera stops for InHell and
        /// InSelect.
        /// </summary>
        private Limb.CameraPoints _cameraPoints;
        public Transform CoinsInformer;
        public Transform LevelInformer;
        public Button TowerButton;
        public Button LaticeButton;
        public Button CastleButton;
        public Button CloseTowerButton;
        public Button CloseLaticeButton;
        public Button CloseCastleButton;
        public Button StoreSinnersTabButton;
        public Button StoreTemptTabButton;
        public Button OddeseyButton;
        public Button DoorButton;
        public Button TemptaionTimeButton;
        /// <summary>
        /// Each stays active except the one EnableButton has deactivated for the current step.
        /// </summary>
        public GameObject HideTowerButton;
        public GameObject HideCastleButton;
        public GameObject HideLaticeButton;
        public GameObject HideDoorButton;
        public GameObject HideStoreClose;

        void Start()
        {
            HideCastleButton.SetActive(true);
            HideTowerButton.SetActive(true);
            HideLaticeButton.SetActive(true);
            HideDoorButton.SetActive(true);
            HideStoreClose.SetActive(true);
            
            _cameraPoints = FindObjectOfType<CameraPoints>();

            RigidCamera.LerpFactor = 0.02f;
            // Tutorial-only starting state. InSelect later sets coins to 5000 and saves, so the
            // sinner removal and the ability value are still in storage when it saves.
            GameManager.Instance.Storage.Coins = 400;
            GameManager.Instance.Storage.OpenedSinners.Remove("Sinner-Odysseus");
            GameManager.Instance.Storage.OpenedTempAbilites[1] = 35;

            StartCoroutine(InParadise());
        }

        private IEnumerator InParadise()
        {
            // The first call spawns the dialog, later calls return true while it is open, and the
            // first call after it closes returns false. yield null waits one frame between checks.
            while (ShowDialog("tutor-limb-paradise-1"))
            {
                yield return null;
            }

            // The target icon does not wait for input; it stays until the Icon.Close after the
            // next dialog.
            ShowTargetIcon(CoinsInformer, new Vector2(0, -100));

            while (ShowDialog("tutor-limb-paradise-2"))
            {
                yield return null;
            }

            Icon.Close();
            ShowTargetIcon(LevelInformer, new Vector2(0, -100));

            while (ShowDialog("tutor-limb-paradise-3"))
            {
                yield return null;
            }

            Icon.Close();

            StartCoroutine(InHell());
        }

        private IEnumerator InHell()
        {
            // MoveCamera sets the target again every frame, and the loop ends when the camera
            // reports it has arrived.
            while (!MoveCamera(_cameraPoints.HellPoint))
            {
                yield return null;
            }

            // The target is cleared after arrival and before the swipe step, which waits for the
            // camera to move.
            RigidCamera.Target = null;

            while (ShowDialog("tutor-limb-hell-1", true))
            {
                yield return null;
            }

            while (ShowDialog("tutor-limb-hell-2", true))
            {
                yield return null;
            }
        
            EnableButton(HideTowerButton);
        
            // Returns true until TowerButton is tapped; the next call then removes the click
            // listener and returns false.
            while (ShowActIcon(TowerButton, new Vector2(137f, 14f)))
            {
                yield return null;
            }
            
            yield return new WaitForSeconds(1.5f);
            
            while (ShowActIcon(CloseTowerButton, new Vector2(137f, 14f)))
            {
                yield return null;
            }

            // The swipe step passes once the camera's height differs from this value by at least 2
            // units in either direction, e.g. from 10 to 7.5.
            var positionBeforeLoad = RigidCamera.transform.position.y;

            ShowSwipeIcon();

            while (Mathf.Abs(RigidCamera.transform.position.y - positionBeforeLoad) < 2f)
            {
                yield return null;
            }

            // No click listener closes the swipe icon, so it is closed here.
            Icon.Close();

            while (ShowDialog("tutor-limb-hell-3", true))
            {
                yield return null;
            }
        
            EnableButton(HideLaticeButton);

            while (ShowActIcon(LaticeButton, new Vector2(237f, 14f)))
            {
                yield return null;
            }
            
            yield return new WaitForSeconds(1.5f);
            
            while (ShowActIcon(CloseLaticeButton, new Vector2(137f, 14f)))
            {
                yield return null;
            }
            
            while (ShowDialog("tutor-limb-hell-4", true))
            {
                yield return null;
            }
        
            EnableButton(HideCastleButton);

            while (ShowActIcon(CastleButton, new Vector2(237f, 14f)))
            {
                yield return null;
            }

            StartCoroutine(InStore());
        }
        
        private IEnumerator InStore()
        {
            yield return new WaitForSeconds(1);
            
            while (ShowActIcon(StoreSinnersTabButton, new Vector2(152f, 49f)))
            {
                yield return null;
            }

            // The tabs are frozen after each tab tap and unfrozen only so the temptation tab can
            // be reached. Each access searches the scene again.
            FindObjectOfType<TabButtons>().Freeze = true;
            
            yield return new WaitForSeconds(1.5f);

            // flipX mirrors the tap icon for the two store items at negative x offsets.
            while (ShowActIcon(OddeseyButton, new Vector2(-139, 21), true))
            {
                yield return null;
            }

            yield return new WaitForSeconds(1.5f);
            
            FindObjectOfType<TabButtons>().Freeze = false;

            while (ShowActIcon(StoreTemptTabButton, new Vector2(152f, 49f)))
            {
                yield return null;
            }
        
            FindObjectOfType<TabButtons>().Freeze = true;
            
            yield return new WaitForSeconds(0.5f);

            while (ShowDialog("tutor-limb-hell-5", true))
            {
                yield return null;
            }

            while (ShowActIcon(TemptaionTimeButton, new Vector2(-139, 21), true))
            {
                yield return null;
            }

            yield return new WaitForSeconds(1.5f);
            
            EnableButton(HideStoreClose);

            while (ShowActIcon(CloseCastleButton, new Vector2(119f, 14f)))
            {
                yield return null;
            }

            StartCoroutine(InSelect());
        }

        private IEnumerator InSelect()
        {
            while (!MoveCamera(_cameraPoints.SelectPoint))
            {
                yield return null;
            }

            RigidCamera.Target = null;
            
            while (ShowDialog("tutor-limb-select-1", true))
            {
                yield return null;
            }
            
            while (ShowDialog("tutor-limb-select-2", true))
            {
                yield return null;
            }

            // Progress is reset and saved before the final door prompt, so it is stored even if
            // the door is never tapped.
            GameManager.Instance.FillJail(0);

            GameManager.Instance.Storage.NeedTutorial = false;
            GameManager.Instance.Storage.Scores = 0;
            GameManager.Instance.Storage.Coins = 5000;
            GameManager.Instance.Save();
            
            EnableButton(HideDoorButton);

            // This is the last step; after the door tap the coroutine ends without starting
            // another.
            while (ShowActIcon(DoorButton, new Vector2(61f, 9f)))
            {
                yield return null;
            }
        }
        
        /// <summary>
        /// Assigns the target and returns whether the camera has reached it; callers poll this each
        /// frame.
        /// </summary>
        private bool MoveCamera(Transform target)
        {
            RigidCamera.Target = target;
            return RigidCamera.WasTargetCompleted();
        }

        /// <summary>
        /// Reactivates all five Hide objects first, so only the one passed in ends up inactive.
        /// </summary>
        private void EnableButton(GameObject enabledButton)
        {
            HideTowerButton.SetActive(true);
            HideLaticeButton.SetActive(true);
            HideCastleButton.SetActive(true);
            HideDoorButton.SetActive(true);
            HideStoreClose.SetActive(true);
            
            enabledButton.SetActive(false);
        }
    }
}
