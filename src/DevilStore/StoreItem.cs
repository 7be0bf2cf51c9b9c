/*
 * Sets one store entry's visuals from fields the store list fills in after instantiation, and
 * removes its buy button once the item is bought or locked.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DevilStore
{
    public class StoreItem : MonoBehaviour
    {
        public string Key;
        public int Cost;
        public string Title;
        public Sprite Sprite;
        public Image LockIcon;
        public bool IsBought;
        public bool AlwaysSale;
        public string LockText;
        
        public Text CostText;
        public Text TitleText;
        public Image Image;
        public Button BuyButton;
        public bool IsLocked;
        public Text CoinsTag;

        public Text CoefTag;
        public Text ScoresTag;
        public Image CoinsIcon;

        // Use this for initialization
        void Start ()
        {
            // Start runs after the list has set these fields. A cost of -1 leaves the prefab's
            // cost text untouched, 0 shows an empty label, and 150 shows "150".
            if (Cost != -1)
            {
                CostText.text = Cost == 0 ? string.Empty : Cost + string.Empty;
            }
            TitleText.text = Title;
            Image.sprite = Sprite;
            

            BuyButton.GetComponentInChildren<Text>().text = Localization.Lang.T["limb_store_buy"];

            // Locked items lose the buy button too, so they cannot be bought.
            if (IsBought || IsLocked)
            {
                SetBouht();
            }
            
            if (IsLocked)
            {
                LockIcon.gameObject.SetActive(true);
                LockIcon.gameObject.GetComponentInChildren<Text>().text = LockText;
            }
        }

        /// <summary>
        /// Nulling BuyButton makes repeat calls do nothing; items marked AlwaysSale keep their
        /// button.
        /// </summary>
        public void SetBouht()
        {
            if(BuyButton == null || AlwaysSale)
                return;
            
            Destroy(BuyButton.gameObject);
            BuyButton = null;
        }
    }
}
