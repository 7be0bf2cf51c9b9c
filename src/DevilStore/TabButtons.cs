/*
 * Runs the store's tab bar: each tab button fills the matching list component found in the scene
 * and becomes the highlighted tab. The highlight is a text color, so each Button's own object must
 * carry a Text component. While Freeze is set, every tab click does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DevilStore
{
    public class TabButtons : MonoBehaviour
    {
        private static readonly Color ActiveColor = Color.white;

        public Button SinnersButton;
        public Button ToolsButton;
        public Button JailSeatsButton;
        public Button TempationsButton;
        public Button CoinsButton;
        public bool Freeze;
        private string _activeButtonName;
        private Color _startColor;

        private void Awake()
        {
            SinnersButton.onClick.AddListener(LoadSinners);
            ToolsButton.onClick.AddListener(LoadTools);
            JailSeatsButton.onClick.AddListener(LoadJailSeats);
            TempationsButton.onClick.AddListener(LoadTempationAbilities);
            CoinsButton.onClick.AddListener(LoadCoins);
            // The color for tabs that are not highlighted is taken from the Sinners tab's text as
            // set in the scene.
            _startColor = SinnersButton.GetComponent<Text>().color;
        }

        private void Start()
        {
            // Opens the Tools tab by default only when no tab was chosen between Awake and Start.
            if (_activeButtonName == null)
            {
                LoadTools();
            }
        }

        /// <summary>
        /// FindObjectOfType needs a SinnersList in the scene; each other Load method likewise needs
        /// its own list.
        /// </summary>
        public void LoadSinners()
        {
            if (Freeze)
                return;
            SetActiveButton(SinnersButton);
            FindObjectOfType<SinnersList>().FillGrid();
        }
        public void LoadTools()
        {
            if (Freeze)
                return;
            SetActiveButton(ToolsButton);
            FindObjectOfType<ToolsList>().FillGrid();
        }
        
        public void LoadCoins()
        {
            if (Freeze)
                return;
            SetActiveButton(CoinsButton);
            FindObjectOfType<CoinsList>().FillGrid();
        }
        
        public void LoadJailSeats()
        {
            if (Freeze)
                return;
            SetActiveButton(JailSeatsButton);
            FindObjectOfType<JailSeatsList>().FillGrid();
        }
        
        public void LoadTempationAbilities()
        {
            if (Freeze)
                return;
            SetActiveButton(TempationsButton);
            FindObjectOfType<TempationsList>().FillGrid();
        }

        /// <summary>
        /// Matches by GameObject name, so every child button with the chosen name is highlighted
        /// and all others get the start color.
        /// </summary>
        private void SetActiveButton(Button newActiveButton)
        {
            _activeButtonName = newActiveButton.name;
            
            var buttons = gameObject.GetComponentsInChildren<Button>();
            foreach (var button in buttons)
            {
                if (button.name == _activeButtonName)
                {
                    button.gameObject.GetComponent<Text>().color = ActiveColor;
                }
                else
                {
                    button.gameObject.GetComponent<Text>().color = _startColor;
                }
            }
        }
    }
}
