/*
 * Builds each scene's object tree when Session hooks Build to scene loading: the scene name picks
 * the Launcher, the Limb or one cave, and every object is created under a root that stays inactive
 * until the last one exists. Make is the single factory; Label, Translated, Button, Panel, Cover
 * and MainCamera layer on it, and the Limb and cave builders wire the returned components into one
 * another's fields. Panels hide by canvas-group alpha rather than by deactivation, which Visible
 * accounts for when deciding what is on screen. Covers is shared static state: BuildLimb refills
 * it and Session.Buttons reads it to drop buttons that an active overlay hides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CaveAttributes;
using Characters;
using Controllers;
using DevilStore;
using DoozyUI;
using GameEngine;
using Limb;
using Localization;
using Other;
using Spine.Unity;
using Tutorials;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Puts into each loaded scene the objects that its scripts look up, with their fields set as
    /// the scene would set them: built under an inactive root, then activated, so every Awake sees
    /// the whole scene. No game rule lives here.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// The tool kinds of the caves, by tool key; the other tools are normal ones ("Tools").
        /// </summary>
        private static readonly Dictionary<string, string> ToolTags = new Dictionary<string, string>
        {
            {"Tool-Boiler", "ToolTrigger"}, {"Tool-Press", "MincerTool"}, {"Tool-King-Boom", "RocketTool"},
            {"Tool-Thorns", "ToolTrigger"}, {"Tool-Juiser", "MincerTool"}, {"Tool-Tnt", "RocketTool"},
            {"Tool-Black-Hole", "BlackHoleTool"}, {"Tool-Trap", "ToolTrigger"}, {"Tool-Saw-Round", "MincerTool"},
            {"Tool-Rocket", "RocketTool"}
        };

        /// <summary>
        /// Overlays that cover a button while active (the tutorial's Hide* objects).
        /// </summary>
        public static readonly Dictionary<GameObject, Button> Covers = new Dictionary<GameObject, Button>();

        /// <summary>
        /// Any name other than Launcher and Limb must be "Cave-" followed by an ECaves member name;
        /// Enum.Parse turns the rest into the cave id, so "Cave-STEPPE" gives 2, and an unknown
        /// name throws before the root is activated.
        /// </summary>
        public static void Build(string sceneName)
        {
            var root = new GameObject(sceneName);
            // Inactive first, so the components added below do not wake one by one while the tree
            // is still incomplete.
            root.SetActive(false);
            if (sceneName == "Launcher") Make("Launcher", root, typeof(Launcher));
            else if (sceneName == "Limb") BuildLimb(root);
            else BuildCave(root, (int) Enum.Parse(typeof(ECaves), sceneName.Substring("Cave-".Length)));
            // Activating the root wakes the whole tree at once, so each Awake can already find any
            // other object of the scene.
            root.SetActive(true);
        }

        /// <summary>
        /// Only a RectTransform goes to the constructor, so a UI object has a RectTransform as its
        /// transform from the start, which the ProgressLine wiring casts to; every other type is
        /// added after parenting. SetParent with worldPositionStays false keeps the local values,
        /// so the new object starts at its parent's origin.
        /// </summary>
        private static GameObject Make(string name, GameObject parent, params Type[] types)
        {
            // Parented before its components are added, so nothing wakes before the scene is whole.
            var go = new GameObject(name, types.Where(t => t == typeof(RectTransform)).ToArray());
            go.transform.SetParent(parent.transform, false);
            foreach (var type in types.Where(t => t != typeof(RectTransform))) go.AddComponent(type);
            return go;
        }

        /// <summary>
        /// Same as Make, then sets the local position with z 0, relative to the parent; for a child
        /// of the root, which sits at the origin, this is also the world position.
        /// </summary>
        private static GameObject Make(string name, GameObject parent, float x, float y, params Type[] types)
        {
            var go = Make(name, parent, types);
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        /// <summary>
        /// The empty default keeps a label out of Session.Show, which skips texts with no content.
        /// </summary>
        private static Text Label(string name, GameObject parent, string text = "")
        {
            var label = Make(name, parent, typeof(Text)).GetComponent<Text>();
            label.text = text;
            return label;
        }

        /// <summary>
        /// A label whose text is a locale key, translated by TranslateText.
        /// </summary>
        private static void Translated(string name, GameObject parent, string key)
        {
            Make(name, parent, typeof(Text), typeof(TranslateText)).GetComponent<Text>().text = key;
        }

        /// <summary>
        /// A null onClick adds no listener, so such a button does only what other code later
        /// attaches to its onClick.
        /// </summary>
        private static Button Button(string name, GameObject parent, Action onClick = null)
        {
            var button = Make(name, parent, typeof(Button)).GetComponent<Button>();
            if (onClick != null) button.onClick.AddListener(() => onClick());
            return button;
        }

        /// <summary>
        /// A panel opened by one button and closed by another inside it. Like the game's UI
        /// elements it stays active while hidden: its canvas group's alpha is 0.
        /// </summary>
        private static GameObject Panel(string name, GameObject parent, out Button open, out Button close, string openName, string closeName)
        {
            var panel = Make(name, parent, typeof(CanvasGroup));
            var group = panel.GetComponent<CanvasGroup>();
            group.alpha = 0f;
            // The opener is placed beside the panel, not inside it, so it stays visible while the
            // panel's alpha is 0; the closer lives inside and is listed only once the panel is
            // opened.
            open = Button(openName, parent, () => group.alpha = 1f);
            close = Button(closeName, panel, () => group.alpha = 0f);
            return panel;
        }

        /// <summary>
        /// On screen: active, and under no canvas group faded out.
        /// </summary>
        public static bool Visible(Component component)
        {
            if (!component.gameObject.activeInHierarchy) return false;
            // Walks from the component up to the scene root and fails on the first canvas group
            // below 0.01 alpha; for example, StoreClose counts as hidden until CastleButton sets
            // the store's alpha to 1, although both stay active throughout.
            for (var t = component.transform; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && group.alpha < 0.01f) return false;
            }

            return true;
        }

        /// <summary>
        /// The overlay starts inactive, so its button is reachable until other code activates the
        /// overlay; the map is keyed by overlay, so one button may be masked by several.
        /// </summary>
        private static GameObject Cover(string name, GameObject parent, Button button)
        {
            var cover = Make(name, parent);
            cover.SetActive(false);
            Covers[cover] = button;
            return cover;
        }

        private static RigidCamera MainCamera(GameObject root, Vector3 position)
        {
            // Tagged MainCamera, the tag by which Camera.main finds a camera.
            var camera = Make("Main Camera", root, typeof(Camera), typeof(RigidCamera));
            camera.tag = "MainCamera";
            camera.transform.position = position;
            return camera.GetComponent<RigidCamera>();
        }

        private static void BuildLimb(GameObject root)
        {
            // The map is static and outlives scenes, so each Limb build starts it empty instead of
            // keeping overlays from an earlier visit.
            Covers.Clear();
            // The camera starts at height 10, level with ParadisePoint, with HellPoint at 0 and
            // SelectPoint at -10 on the row of cave doors below.
            var rigidCamera = MainCamera(root, new Vector3(0, 10, -10));
            var points = Make("CameraPoints", root, typeof(CameraPoints)).GetComponent<CameraPoints>();
            points.RigidCamera = rigidCamera;
            points.ParadisePoint = Make("ParadisePoint", root, 0, 10).transform;
            points.HellPoint = Make("HellPoint", root, 0, 0).transform;
            points.SelectPoint = Make("SelectPoint", root, 0, -10).transform;
            // A layer that follows the camera down once it passes below the cave doors.
            var layer = Make("ParallaxLayer", root, 0, -12, typeof(LimbParralax)).GetComponent<LimbParralax>();
            layer.Target = rigidCamera.transform;
            layer.ActiveDistance = 2;

            // Paradise: the angel judges the souls.
            var limb = Make("Limb", root, typeof(LimbScript)).GetComponent<LimbScript>();
            limb.Angel = Make("Angel", root, 0, 12, typeof(SkeletonAnimation));
            limb.GodRay = Make("GodRay", root, typeof(SkeletonAnimation), typeof(MeshRenderer), typeof(GodRay)).GetComponent<GodRay>();
            limb.ParadiseCoins = Make("ParadiseCoins", root, typeof(SkeletonAnimation), typeof(MeshRenderer), typeof(ParadiseCoins)).GetComponent<ParadiseCoins>();
            var angelDialog = Make("AngelDialog", root, typeof(CanvasGroup), typeof(AngelDialog));
            // Starts faded out, so the angel's text stays out of Show until something raises the
            // alpha.
            angelDialog.GetComponent<CanvasGroup>().alpha = 0f;
            Label("AngelText", angelDialog);
            limb.AngelDialog = angelDialog.GetComponent<AngelDialog>();
            limb.SpawnPoint = Make("SpawnPoint", root, -6, 12).transform;
            limb.StayPoint = Make("StayPoint", root, -1, 12).transform;
            limb.FallPoint = Make("FallPoint", root, -1, 2).transform;
            Make("LimbWatch", root, typeof(Text), typeof(LimbWatch));

            // The figures on screen.
            var coinsInformer = Make("CoinsText", root, typeof(Text), typeof(CoinsText));
            var progress = Make("ProgressLine", root, typeof(ProgressLine)).GetComponent<ProgressLine>();
            progress.ScoresText = Label("ScoresText", progress.gameObject);
            // Progress is made with a RectTransform, which is what lets this cast succeed instead
            // of throwing InvalidCastException.
            progress.Progress = (RectTransform) Make("Progress", progress.gameObject, typeof(RectTransform)).transform;
            progress.MaxWidth = 300f;
            Make("LevelText", root, typeof(Text), typeof(CastleButtonText));
            Make("JailCount", root, typeof(Text), typeof(LatticeButton));

            // Hell: the tower with the temptations, the jail and the castle with the store.
            Make("Tower", root, typeof(SkeletonAnimation), typeof(TowerManager));
            Button towerButton, closeTower, laticeButton, closeLatice, castleButton, closeCastle;
            var towerPanel = Panel("TowerPanel", root, out towerButton, out closeTower, "TowerButton", "CloseTowerButton");
            // One item per temptation in GameDatabase, all inside the tower panel, so their
            // buttons are listed only after TowerButton raises the panel's alpha.
            foreach (var tempation in GameDatabase.GetTempationsData())
            {
                var item = Make("Tempation-" + tempation.Key, towerPanel, typeof(TempationItem)).GetComponent<TempationItem>();
                item.TempationId = tempation.Key;
                // The item's Button field takes the SkeletonGraphic, while the same object also
                // carries the Button that Session can tap by the name Tempation-<key>-Button.
                item.Button = Make("Tempation-" + tempation.Key + "-Button", item.gameObject, typeof(SkeletonGraphic), typeof(Button)).GetComponent<SkeletonGraphic>();
                item.Boiler = Make("Boiler", item.gameObject, typeof(SkeletonGraphic)).GetComponent<SkeletonGraphic>();
                item.ButtonHide = Make("ButtonHide", item.gameObject, typeof(Image)).GetComponent<Image>();
                item.BoilerHide = Make("BoilerHide", item.gameObject, typeof(Image)).GetComponent<Image>();
                item.ButtonHide.gameObject.SetActive(false);
                item.BoilerHide.gameObject.SetActive(false);
                item.NeedLevelText = Label("NeedLevelText", item.gameObject);
            }

            var latticePanel = Panel("LatticePanel", root, out laticeButton, out closeLatice, "LaticeButton", "CloseLaticeButton");
            var lattice = Make("LatticeInformation", latticePanel, typeof(LatticeInformation)).GetComponent<LatticeInformation>();
            lattice.SeatsCount = Label("SeatsCount", lattice.gameObject);
            lattice.SinnersGrid = Make("SinnersGrid", lattice.gameObject);

            var castle = Make("Castle", root, 4, 0, typeof(SkeletonAnimation), typeof(CastleManager)).GetComponent<CastleManager>();
            castle.TempationInformation = Make("TempationInformation", root, typeof(UIElement)).GetComponent<UIElement>();
            castle.TempationInformation.gameObject.SetActive(false);
            var store = Panel("Store", root, out castleButton, out closeCastle, "CastleButton", "StoreClose");
            Translated("StoreTitle", store, "limb_store_title");
            var tabs = Make("TabButtons", store, typeof(TabButtons)).GetComponent<TabButtons>();
            tabs.SinnersButton = Make("SinnersTab", tabs.gameObject, typeof(Button), typeof(Text)).GetComponent<Button>();
            tabs.ToolsButton = Make("ToolsTab", tabs.gameObject, typeof(Button), typeof(Text)).GetComponent<Button>();
            tabs.JailSeatsButton = Make("JailSeatsTab", tabs.gameObject, typeof(Button), typeof(Text)).GetComponent<Button>();
            tabs.TempationsButton = Make("TempationsTab", tabs.gameObject, typeof(Button), typeof(Text)).GetComponent<Button>();
            tabs.CoinsButton = Make("CoinsTab", tabs.gameObject, typeof(Button), typeof(Text)).GetComponent<Button>();
            // The five tabs fill one grid in turn.
            var grid = Make("ShopGrid", store, typeof(RectTransform));
            // Each type must derive from StoreList, or the cast throws; the five lists are
            // siblings inside the store and all receive the same ShopGrid object.
            foreach (var list in new[] {typeof(SinnersList), typeof(ToolsList), typeof(JailSeatsList), typeof(TempationsList), typeof(CoinsList)})
            {
                ((StoreList) Make(list.Name, store, list).GetComponent(list)).ShopGrid = grid;
            }

            // The PurchaseManager is looked up only when the button is clicked, finding the one
            // Launcher keeps across scene loads.
            Button("RestoreButton", store, () => UnityEngine.Object.FindObjectOfType<PurchaseManager>().RestorePurchases());

            // The quests.
            var qwestPopup = Make("QwestPopup", root, typeof(CanvasGroup), typeof(QwestPopup));
            // Starts hidden by alpha, so QwestClose and the reward text stay out of Show and
            // Buttons until the popup is raised.
            qwestPopup.GetComponent<CanvasGroup>().alpha = 0f;
            Button("QwestClose", qwestPopup);
            Translated("QwestTitle", qwestPopup, "limb_qwest_title");
            qwestPopup.GetComponent<QwestPopup>().RewardText = Label("RewardText", qwestPopup);
            qwestPopup.GetComponent<QwestPopup>().Content = Make("Content", qwestPopup).transform;
            Make("QwestButton", root, typeof(Button), typeof(QwestButton)).GetComponent<QwestButton>().QwestPopup = qwestPopup;

            // The cave doors; a door's button is part of its animation, shown once the cave opens.
            var doors = new List<Button>();
            foreach (var cave in GameDatabase.GetCaves())
            {
                // The enum cast gives the member name, so cave 1 becomes "Cave-OLD_SILO", the form
                // Build parses back to 1.
                var caveName = "Cave-" + (ECaves) cave.Key;
                // Doors stand in one row at y -10, four units apart: cave keys 1, 2 and 3 get x 0,
                // 4 and 8.
                var door = Make("Door-" + cave.Key, root, -4 + 4 * cave.Key, -10, typeof(CaveDoor)).GetComponent<CaveDoor>();
                door.CaveId = cave.Key;
                door.HideSprite = Make("HideSprite", door.gameObject);
                door.DoorAnimation = Make("DoorAnimation", door.gameObject, typeof(SkeletonAnimation));
                // Deactivating the animation also takes the door's button beneath it out of the
                // hierarchy's active set, so Buttons skips it.
                door.DoorAnimation.SetActive(false);
                // caveName is declared inside the loop, so each listener loads its own cave rather
                // than the last one; the button's name is the scene name, which is what tap takes.
                doors.Add(Button(caveName, door.DoorAnimation, () => SceneLoader.Instance.Load(caveName)));
                Make("DoorLockText-" + cave.Key, root, typeof(Text), typeof(DoorLockText)).GetComponent<DoorLockText>().CaveId = cave.Key;
            }

            AchievementManager.SetOpener(Button("AchievementsButton", root));
            LeaderBoardsManager.SetOpener(Button("ScoresLeaderboardButton", root), "LEADERBOARD_SCORES_ID");
            LeaderBoardsManager.SetOpener(Button("CoinsLeaderboardButton", root), "LEADERBOARD_COINS_ID");

            // The tutorial.
            Make("TutorialCanvas", root, typeof(TutorialCanvas));
            var tutorial = Make("LimbManager", root, typeof(LimbManager)).GetComponent<LimbManager>();
            tutorial.CoinsInformer = coinsInformer.transform;
            tutorial.LevelInformer = progress.transform;
            tutorial.TowerButton = towerButton;
            tutorial.CloseTowerButton = closeTower;
            tutorial.LaticeButton = laticeButton;
            tutorial.CloseLaticeButton = closeLatice;
            tutorial.CastleButton = castleButton;
            tutorial.CloseCastleButton = closeCastle;
            tutorial.StoreSinnersTabButton = tabs.SinnersButton;
            tutorial.StoreTemptTabButton = tabs.TempationsButton;
            // doors[0] is the first cave GetCaves yields; with no caves this indexing throws.
            tutorial.DoorButton = doors[0];
            // Each Hide overlay is registered against the button it masks, so while that overlay
            // is active Session.Buttons leaves the button out.
            tutorial.HideTowerButton = Cover("HideTowerButton", root, towerButton);
            tutorial.HideLaticeButton = Cover("HideLaticeButton", root, laticeButton);
            tutorial.HideCastleButton = Cover("HideCastleButton", root, castleButton);
            tutorial.HideDoorButton = Cover("HideDoorButton", root, doors[0]);
            tutorial.HideStoreClose = Cover("HideStoreClose", store, closeCastle);
        }

        private static void BuildCave(GameObject root, int caveId)
        {
            // Orthographic size 6 makes the view 12 units tall, so RigidCamera's drag moves 12 /
            // pixelHeight units per pixel, 0.02 on a 600-pixel screen.
            MainCamera(root, new Vector3(0, 0, -10)).GetComponent<Camera>().orthographicSize = 6f;
            Make("AimingController", root, typeof(AimingController));
            Make("TouchSwitcher", root, typeof(TouchSwitcher));
            Make("Switcher", root, typeof(Button), typeof(SkeletonGraphic), typeof(SwitcherButton));
            var devilPlace = Make("DevilPlace", root, 0, -2);
            Make("Devil", devilPlace, typeof(SkeletonAnimation), typeof(Devil));
            Make("SinnersLight", root, typeof(SkeletonAnimation), typeof(MeshRenderer), typeof(SinnersLight));
            // TargetingLine stands at (2, 0), the point RigidCamera.SetToTargetLine brings the
            // camera back over.
            Make("TargetingLine", root, 2, 0, typeof(ParticleSystem), typeof(Renderer), typeof(TargetingLine));
            var informer = Make("TargetingInformer", root, typeof(CanvasGroup), typeof(TargetingInformer)).GetComponent<TargetingInformer>();
            informer.PowerText = Label("PowerText", informer.gameObject);
            informer.AngleText = Label("AngleText", informer.gameObject);

            var canvas = Make("UInfoCanvas", root, typeof(UInfoCanvas)).GetComponent<UInfoCanvas>();
            canvas.ScoreText = Label("ScoreText", canvas.gameObject);
            canvas.JailText = Label("JailText", canvas.gameObject);
            canvas.PauseButton = Button("PauseButton", canvas.gameObject);
            canvas.PausePanel = Make("PausePanel", canvas.gameObject);
            // Hidden by deactivation, not alpha, so the ResumeButton inside it can be found only
            // while the panel is active.
            canvas.PausePanel.SetActive(false);
            Translated("PauseTitle", canvas.PausePanel, "cave_pause_title");
            canvas.ResumeButton = Button("ResumeButton", canvas.PausePanel);
            Translated("ResumeLabel", canvas.ResumeButton.gameObject, "cave_resume");
            Button("BackButton", canvas.gameObject, () => SceneLoader.Instance.Load("Limb"));

            Make("ParallaxLine", root, typeof(ParallaxLine));
            Make("Floor", root, 0, -3, typeof(Collider2D)).tag = "Floor";

            // Tools of this cave stand in a row at y -2 from x 8, four units apart (8, 12, 16 and
            // so on), in the order GetTools yields them.
            var x = 8f;
            foreach (var tool in GameDatabase.GetTools().Where(t => t.Value.CaveId == caveId))
            {
                var parent = root;
                // The wall stands on its four-part base, which goes with it while it is locked.
                if (tool.Key == "Tool-Wall")
                {
                    // parent steps down the chain each time, so the wall ends nested as
                    // WallRuins/WallBase/WallFrame/WallMount/Tool-Wall; the parts sit at their
                    // parents' origins, so the wall still lands at the same x and y as the other
                    // tools.
                    foreach (var part in new[] {"WallRuins", "WallBase", "WallFrame", "WallMount"}) parent = Make(part, parent);
                }

                string tag;
                // Tools missing from ToolTags are tagged "Tools": Tool-Tnt becomes RocketTool,
                // while Tool-Wall becomes Tools.
                Make(tool.Key, parent, x, -2, typeof(Collider2D), typeof(SkeletonAnimation), typeof(Tool)).tag =
                    ToolTags.TryGetValue(tool.Key, out tag) ? tag : "Tools";
                x += 4f;
            }
        }
    }
}
