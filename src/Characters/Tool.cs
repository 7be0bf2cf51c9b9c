/*
 * Sets up a tool placed in a level. Awake marks it opened if its name is in Storage.OpenedTools,
 * the debug flag is set, or the tutorial is running. Awake also loads its cost and damage
 * coefficient from the tools database by object name. Start, which runs after Awake, removes tools
 * that are not opened. SinnerBone plays the two sound helpers.
 */
using UnityEngine;
using Inherits;
namespace Characters
{
    public class Tool : MonoBehaviour
    {
        public float TimeWhenRocketToolExplode = 2.4f;
        public float ExplodeRadius = 4;
        public string CollisionSound = "crack";
        public string OnSound = "explode";

        public int DamageCoefficent;
        public int StoreCost;
        public bool HasStayAnimation;
        public bool DontFocusOnTool;
        public bool NeedDestroySinner;

        private bool _opened;

        private void Awake()
        {
            if (GameManager.Instance.Storage.OpenedTools.Contains(gameObject.name))
            {
                _opened = true;
            }

            if (DebugSettings.ToolsOpened)
            {
                _opened = true;
            }

            if (GameManager.Instance.Storage.NeedTutorial)
            {
                _opened = true;
            }

            // The object name must be a key in GameDatabase.GetTools.
            var toolData = GameDatabase.GetTools()[gameObject.name];
            StoreCost = toolData.Cost;
            DamageCoefficent = toolData.DamageCoeficent;
        }
        private void Start()
        {
            if (_opened == false)
            {
                // An unopened Tool-Wall removes its fourth ancestor, and execution still continues
                // into the removal below.
                if (gameObject.name == "Tool-Wall")
                {
                    Destroy(transform.parent.parent.parent.parent.gameObject);
                }
                // When the tool is wrapped in a parent of the same name, the whole wrapper is
                // removed instead of only the tool.
                if (transform.parent && transform.parent.name == gameObject.name)
                {
                    Destroy(transform.parent.gameObject);
                }
                else
                {
                    Destroy(gameObject);
                }
            }
        }
        public void PlayCollisionSound()
        {
            SoundManager.Instance.PlayToolSound(CollisionSound);
        }
        public void PlayOnSound()
        {
            SoundManager.Instance.PlayToolSound(OnSound);
        }
    }
}
