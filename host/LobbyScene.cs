/*
 * Builds the lobby's UI tree in code under "Lobby UI Root", 100000 units below the origin on layer
 * 8, with a camera that draws only that layer. The panels come first, in a fixed order, through
 * Panel, which adds the 0.3 window clip and sets whether each panel starts shown. Buttons are then
 * added per panel and wired with Play, which attaches clip players: a panel's clip played forward
 * opens it and played in reverse closes it, and the lobby's "window - up" clip hides it or brings
 * it back. Scripts get their references through fields assigned here, and helper methods at the
 * bottom build repeated shapes.
 */
using System;
using AnimationOrTween;
using UnityEngine;
using static SceneKit;

/// <summary>
/// The lobby UI of the scene "shootingRpg", as the editor held it: "Lobby UI Root/Camera/Anchor/" with every
/// panel and button the lobby scripts look up by name or hold in inspector fields.
/// </summary>
public static class LobbyScene
{
	const int UiLayer = 8;
	const float ClipLength = 0.3f;
	const string Window = "Window - Forward";
	/// <summary>
	/// At y = -100000, the lobby tree is kept far from the game field near the origin and from the
	/// game UI root at x = 5000.
	/// </summary>
	static readonly Vector3 OffTheField = new Vector3(0f, -100000f, 0f);

	public static void Build()
	{
		GameObject root = Obj("Lobby UI Root", null, typeof(UIRoot), typeof(LobbyUIRoot));
		root.layer = UiLayer;
		root.transform.position = OffTheField;
		GameObject camera = Obj("Camera", root, typeof(Camera));
		// A culling mask of 1 << 8 = 256 draws only layer-8 objects.
		camera.GetComponent<Camera>().cullingMask = 1 << UiLayer;
		GameObject anchor = Obj("Anchor", camera);

		// Panels, in this order: back-key handlers of the panels, then of the popups, then the lobby's
		GameObject objective = Panel(anchor, "Objective Panel", true, typeof(MainObjectivePanel), typeof(PanelBack));
		GameObject option = Panel(anchor, "Option Panel", false, typeof(OptionPanel), typeof(PanelBack));
		GameObject upgrade = Panel(anchor, "Upgrade Panel", false, typeof(UpgradePanel), typeof(PanelBack));
		GameObject boost = Panel(anchor, "Boost Panel", false, typeof(PanelBack));
		GameObject tutorial = Panel(anchor, "Tutorial Panel", false, typeof(TutorialPanel), typeof(PanelBack));
		GameObject statistics = Panel(anchor, "Statistics Panel", false, typeof(StatisticsPanel), typeof(PanelBack));
		GameObject store = Panel(anchor, "StoreConnectPanel", true, typeof(StoreConnectPanel), typeof(PanelBack));
		GameObject purchase = Panel(anchor, "Purchase Panel", true, typeof(PurchasePanel), typeof(PanelBack));
		// The popup is made with Obj rather than Panel, so there is no SetActive call, and its
		// clip is "appear" instead of the window clip.
		GameObject popup = Obj("Popup Panel", anchor, typeof(PopupPanel), typeof(PanelBack), typeof(ActiveAnimation));
		Clips(popup, ClipLength, "appear");
		// The lobby has no PanelBack. A second Clips call gives it "window - up", the clip other
		// buttons play to hide it or bring it back.
		GameObject lobby = Panel(anchor, "Lobby Panel", true, typeof(LobbyPanel));
		Clips(lobby, ClipLength, "window - up");
		GameObject character = Panel(anchor, "Character Panel", true, typeof(CharacterPanel), typeof(PanelBack));
		Sprite(anchor, "shdow panel", "shadow").gameObject.AddComponent<SpriteConvertSizeFitScreen>();
		// bParentPanel is switched off for the tutorial, store, purchase and popup; only the last
		// three are also marked bPopupWindow.
		tutorial.GetComponent<PanelBack>().bParentPanel = false;
		foreach (GameObject window in new[] { store, purchase, popup })
		{
			window.GetComponent<PanelBack>().bParentPanel = false;
			window.GetComponent<PanelBack>().bPopupWindow = true;
		}
		// Seven panels get a "back" button that plays their own clip in reverse. Tutorial, popup,
		// lobby and character get none here.
		foreach (GameObject panel in new[] { objective, option, upgrade, boost, statistics, store, purchase })
			Play(Button(panel, "back", typeof(UIButton)), panel, Window, Direction.Reverse);
		// The lobby makes way for the panels it opens, and their back buttons bring it back
		foreach (GameObject panel in new[] { objective, option, upgrade, boost, statistics })
			Play(panel.transform.Find("back").gameObject, lobby, "window - up", Direction.Forward);

		// Lobby Panel: the lobby's buttons and polling labels
		GameObject menu = Obj("menu", lobby, typeof(UIGrid));
		lobby.GetComponent<LobbyPanel>().uiGrid = menu.GetComponent<UIGrid>();
		// The option button hides the lobby but is given no Play on the option panel; it holds the
		// OptionPanel script instead.
		GameObject optionButton = Button(menu, "option", typeof(OptionButton));
		optionButton.GetComponent<OptionButton>().panel = option.GetComponent<OptionPanel>();
		Play(optionButton, lobby, "window - up", Direction.Reverse);
		Opens(Button(menu, "objective"), objective, lobby);
		Opens(Button(menu, "statistics"), statistics, lobby);
		Opens(Button(menu, "upgrade"), upgrade, lobby);
		Button(menu, "achievements", typeof(GoogleAchievementButton));
		GameCenterButton gameCenter = Button(menu, "leaderboards", typeof(GameCenterButton)).GetComponent<GameCenterButton>();
		gameCenter.googleOb = Sprite(gameCenter.gameObject, "google", "google_play").gameObject;
		gameCenter.appleOb = Sprite(gameCenter.gameObject, "apple", "game_center").gameObject;
		Button(menu, "replays", typeof(WatchReplayButton), typeof(RecordSupportCheck));
		Opens(Button(lobby, "start"), boost, lobby);
		// The store button opens the purchase panel, hides the lobby, and gets a PurchaseButton
		// whose parentPanel is the lobby.
		GameObject shop = Button(lobby, "store");
		Opens(shop, purchase, lobby);
		shop.AddComponent<PurchaseButton>().parentPanel = lobby;
		// The character button only hides the lobby. The character panel is already active at
		// load.
		GameObject characterButton = Button(lobby, "character", typeof(CharacterButton));
		characterButton.GetComponent<CharacterButton>().parentPanel = lobby;
		Sprite(characterButton, "face", "char_face_knight");
		Play(characterButton, lobby, "window - up", Direction.Reverse);
		UISprite illust = Sprite(lobby, "illust", "illust_knight");
		illust.gameObject.AddComponent<CharacterIllustChanger>()._uiSprite = illust;
		Label(lobby, "crystal", "").gameObject.AddComponent<CrystalCountLabel>();
		PlayTicketObject tickets = Obj("tickets", lobby, typeof(PlayTicketObject)).GetComponent<PlayTicketObject>();
		// The ticket heart is a layer-8 prefab scaled to 30 by 30 and held by PlayTicketObject.
		tickets.heart_Prefabs = UiPrefab("heart", typeof(UISprite));
		tickets.heart_Prefabs.GetComponent<UISprite>().spriteName = "heart";
		tickets.heart_Prefabs.transform.localScale = new Vector3(30f, 30f, 1f);
		tickets.timeLabel = Label(tickets.gameObject, "time", "");
		Label(lobby, "week", "").gameObject.AddComponent<TimeRemainUI>();
		LeaderBoard board = Obj("LeaderBoard", lobby, typeof(LeaderBoard)).GetComponent<LeaderBoard>();
		Obj("uiGrid", board.gameObject, typeof(UIGrid));
		Obj("camera", board.gameObject, typeof(UIViewport), typeof(LeaderBoardCameraFix));
		// There are two row prefabs; the player's own row adds a "dailyscore" label to the three
		// shared ones.
		board.itemPrefabs = LeaderRow("LeaderItem", "name", "score", "rank");
		board.myitemPrefabs = LeaderRow("MyLeaderItem", "name", "score", "rank", "dailyscore");
		Label(Button(lobby, "facebook login", typeof(FacebookLoginButton)), "Label", "+2000");
		Button(lobby, "facebook logout", typeof(facebookLogout));
		Button(lobby, "facebook like", typeof(UIButton), typeof(FacebookLikeButton));
		Button(lobby, "facebook refresh", typeof(FacebookRefreshButton));
		Label(lobby, "facebook first login", "First Facebook login: +2000 crystals").gameObject.AddComponent<FacebookFirstLoginLabel>();
		GameObject loading = Obj("LoadingText", anchor, typeof(LoadingText));
		Clips(loading, ClipLength, Window);
		loading.GetComponent<LoadingText>().boostPanel = boost;
		loading.GetComponent<LoadingText>().tutorialPanel = tutorial;
		Label(loading, "tip", "");
		Label(loading, "loading", "Loading...");

		// Boost Panel: the boosts, each a checkbox with its price, then the run's start (its play animations first)
		CrystalCheckOutLabel checkOut = Label(boost, "crystal", "").gameObject.AddComponent<CrystalCheckOutLabel>();
		// These are parallel arrays, and index i is cast to ITEM_KIND, so names and prices must
		// stay in enum order. "{0:N0}" uses the current culture's grouping, so 1500 shows as
		// "1,500" in English.
		string[] boosts = { "hp", "levelup", "magnet", "doubleshot" };
		int[] boostPrices = { 1000, 2000, 1000, 1500 };
		for (int i = 0; i < boosts.Length; i++)
		{
			BattleItemManager item = Button(boost, boosts[i], typeof(UICheckbox), typeof(BattleItemManager)).GetComponent<BattleItemManager>();
			item.kind = (BattleItemManager.ITEM_KIND)i;
			item.price = boostPrices[i];
			item.checkOut = checkOut;
			Label(item.gameObject, "Label", string.Format("{0:N0}", boostPrices[i]));
		}
		GameObject startButton = Button(boost, "start");
		// The start button gets three clip players, all Forward, on the tutorial, the loading text
		// and the store. GameStartButton holds them in _animation, _animation2 and
		// _connectStoreAnimation, in that order.
		UIButtonPlayAnimation toTutorial = Play(startButton, tutorial, Window, Direction.Forward);
		UIButtonPlayAnimation toLoading = Play(startButton, loading, Window, Direction.Forward);
		UIButtonPlayAnimation toStore = Play(startButton, store, Window, Direction.Forward);
		GameStartButton start = startButton.AddComponent<GameStartButton>();
		start.checkOut = checkOut;
		start.loadingText = loading;
		start._animation = toTutorial;
		start._animation2 = toLoading;
		start._connectStoreAnimation = toStore;

		// Option Panel: settings
		Toggle(option, "music", typeof(MusicOnCheckBox), true, "On");
		Toggle(option, "sfx", typeof(SfxOnCheckBox), true, "On");
		Toggle(option, "vibrate", typeof(VibrateOnCheckBox), true, "Vibrate On");
		Toggle(option, "record", typeof(RecordCheckBox), false, "Record").AddComponent<RecordSupportCheck>();
		Button(option, "control", typeof(UISlider), typeof(ControlSlider));

		// Objective Panel: the objective list, total or in-game
		Label(objective, "title", "");
		Label(objective, "bonus", "");
		// A single object is both the draggable list and the ObjectivePanel. Its item prefab is on
		// layer 8 with a 0.3 "scaleUpAndDown" clip and an "objective_medal" sprite.
		ObjectivePanel list = Obj("list", objective, typeof(UIDraggablePanel), typeof(ObjectivePanel)).GetComponent<ObjectivePanel>();
		Obj("uigrid", list.gameObject, typeof(UIGrid));
		list.itemPrefabs = UiPrefab("ObjectiveItem", typeof(ObjectiveItemUI));
		Clips(list.itemPrefabs, ClipLength, "scaleUpAndDown");
		Label(list.itemPrefabs, "title", "");
		Label(list.itemPrefabs, "desc", "");
		Sprite(list.itemPrefabs, "sprite", "objective_medal");
		objective.GetComponent<MainObjectivePanel>().totalObjectivePanel = list;
		// Both ObjectiveButtons point at the same MainObjectivePanel and differ only in type.
		Objectives(objective, "total", objective, MainObjectivePanel.OBJECTIVE_TYPE.TOTAL_OBJECTIVE);
		Objectives(objective, "ingame", objective, MainObjectivePanel.OBJECTIVE_TYPE.INGAME_OBJECTIVE);

		// Upgrade Panel: one row a permanent upgrade, five grades each
		Sprite(upgrade, "face", "char_face_knight");
		GameObject gradeBack = UiPrefab("grade_back", typeof(UISprite));
		GameObject gradeOn = UiPrefab("grade_on", typeof(UISprite));
		// There is one row per UPGRADE_TYPE below UPGRADE_COUNT. The row name drops the first
		// eight characters and lowercases the rest, so a member named UPGRADE_SPEED would give
		// "speed"; a name shorter than eight characters throws. All rows share the two grade
		// prefabs and a price table doubling from 1000 to 16000.
		for (int i = 0; i < (int)DataManager.UPGRADE_TYPE.UPGRADE_COUNT; i++)
		{
			DataManager.UPGRADE_TYPE type = (DataManager.UPGRADE_TYPE)i;
			GameObject row = Button(upgrade, type.ToString().Substring(8).ToLower(), typeof(UIImageButton));
			// Clicking any row also plays the store panel's clip forward.
			Play(row, store, Window, Direction.Forward);
			UpgradeObject upgradeObject = row.AddComponent<UpgradeObject>();
			upgradeObject.type = type;
			upgradeObject.backPrefabs = gradeBack;
			upgradeObject.forwardPrefabs = gradeOn;
			upgradeObject.priceTable = new[] { 1000, 2000, 4000, 8000, 16000 };
			Label(row, "price", "");
		}

		// Statistics Panel
		GameObject best = Obj("bestscore", statistics);
		foreach (string hero in new[] { "knight", "archer", "wizard" }) Label(best, hero, "0");
		foreach (string name in new[] { "gamecount", "getcrystal", "playtime" }) Label(statistics, name, "0");

		// StoreConnectPanel: "go to the store?" when crystals or tickets run short
		StoreConnectPanel connect = store.GetComponent<StoreConnectPanel>();
		// Both messages are built here; StoreConnectPanel holds each label in its own field.
		connect.crystalLabel = Label(store, "crystal", "Not enough crystals. Go to the store?");
		connect.ticketLabel = Label(store, "ticket", "No play tickets left. Go to the store?");
		// One click on yes opens the purchase panel and closes the store panel.
		GameObject yes = Button(store, "yes");
		Play(yes, purchase, Window, Direction.Forward);
		Play(yes, store, Window, Direction.Reverse);
		connect._purchaseButton = yes.AddComponent<PurchaseButton>();

		// Purchase Panel: crystal products, as StoreKit maps them, and the ticket tab
		PurchasePanel shopPanel = purchase.GetComponent<PurchasePanel>();
		shopPanel.blockScreen = Sprite(purchase, "block", "black").gameObject;
		Label(shopPanel.blockScreen, "Label", "").gameObject.AddComponent<WaitingLabelUI>();
		shopPanel.coinPanel = Obj("coin", purchase);
		// These are parallel arrays. The product id doubles as the button name, and the label
		// shows the crystal count grouped, for example 250000 as "250,000".
		string[] products = { "crystal_one", "crystal_two", "crystal_three_2", "crystal_four", "crystal_five" };
		int[] crystals = { 3500, 10000, 35000, 90000, 250000 };
		for (int i = 0; i < products.Length; i++)
		{
			GameObject product = Button(shopPanel.coinPanel, products[i], typeof(PuchaseCrystal));
			product.GetComponent<PuchaseCrystal>().product_id = products[i];
			Label(product, "Label", string.Format("{0:N0}", crystals[i]));
		}
		shopPanel.ticketPanel = Obj("ticket", purchase);
		// The ticket offers are 1 for 1000 and 6 for 5000. The second label reads "Tickets x6:
		// 5,000 crystals" in English formatting.
		int[] counts = { 1, 6 }, prices = { 1000, 5000 };
		for (int i = 0; i < counts.Length; i++)
		{
			PurchaseTicket offer = Button(shopPanel.ticketPanel, "tickets_" + counts[i], typeof(PurchaseTicket)).GetComponent<PurchaseTicket>();
			offer.count = counts[i];
			offer.price = prices[i];
			Label(offer.gameObject, "Label", string.Format("Tickets x{0}: {1:N0} crystals", counts[i], prices[i]));
		}
		// Both tabs use the purchase panel as radio root, and only the coin tab starts checked.
		shopPanel.coinCheckbox = Tab(purchase, "coin tab", PurchasePanel.PANEL_TYPE.COIN);
		shopPanel.ticketCheckbox = Tab(purchase, "ticket tab", PurchasePanel.PANEL_TYPE.TICKET);

		// Tutorial Panel: five pages, picked by their checkboxes or "next"
		tutorial.GetComponent<TutorialPanel>().loadingText = loading;
		// Pages 1 to 5 each get a checkbox using the tutorial as radio root. UIButtonActivate
		// targets that page's sprite, and the "UpdateCheckBox" message goes to the tutorial
		// object.
		for (int i = 1; i <= 5; i++)
		{
			GameObject box = Button(tutorial, "Checkbox " + i, typeof(UICheckbox), typeof(UIButtonActivate));
			box.GetComponent<UICheckbox>().radioButtonRoot = tutorial.transform;
			box.GetComponent<UIButtonActivate>().target = Sprite(tutorial, "page " + i, "tutorial_" + i).gameObject;
			Message(box, tutorial, "UpdateCheckBox");
		}
		GameObject next = Button(tutorial, "next");
		Message(next, tutorial, "NextPage");
		Label(next, "Label", "NEXT");

		// Popup Panel: a message, with yes/no or closing by itself
		popup.GetComponent<PopupPanel>()._label = Label(popup, "label", "");
		GameObject popupYes = Button(popup, "yes", typeof(UIButtonMessage));
		// Yes, no and close all play the popup's "appear" clip in reverse.
		foreach (GameObject button in new[] { popupYes, Button(popup, "no"), Button(popup, "close") })
			Play(button, popup, "appear", Direction.Reverse);

		// Character Panel: heroes and skins (knight, archer, wizard), behind the lobby
		Button(character, "back", typeof(UIButton));
		// The skin grid sits inside the draggable "Item Panel" with UICenterOnChild, and the three
		// heroes below become its children.
		GameObject skinGrid = Obj("skin_grid", Obj("Item Panel", character, typeof(UIDraggablePanel)), typeof(UICenterOnChild));
		Hero(skinGrid, "knight", CharacterManager.CHARACTER_INDEX.CHARACTER_KNIGHT, CharacterManager.CHARACTER_SKIN.SKIN_KNIGHT_1, store);
		Hero(skinGrid, "archer", CharacterManager.CHARACTER_INDEX.CHARACTER_ARCHER, CharacterManager.CHARACTER_SKIN.SKIN_ARCHER_1, store);
		Hero(skinGrid, "wizard", CharacterManager.CHARACTER_INDEX.CHARACTER_MAGICIAN, CharacterManager.CHARACTER_SKIN.SKIN_MAGICIAN_1, store);
	}

	/// <summary>A panel under the anchor with its open/close clip, shown or not at load.</summary>
	static GameObject Panel(GameObject anchor, string name, bool active, params Type[] components)
	{
		// Obj adds the given components. The window clip is added before SetActive, so hidden
		// panels already carry their clip.
		GameObject panel = Obj(name, anchor, components);
		Clips(panel, ClipLength, Window);
		panel.SetActive(active);
		return panel;
	}

	/// <summary>The button opens the panel and hides the lobby.</summary>
	static void Opens(GameObject button, GameObject panel, GameObject lobby)
	{
		// The two plays go on one button, so a single click opens the panel and hides the lobby.
		Play(button, panel, Window, Direction.Forward);
		Play(button, lobby, "window - up", Direction.Reverse);
	}

	static void Message(GameObject button, GameObject target, string functionName)
	{
		// The message target is the object passed in, and functionName names the message it
		// receives.
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
	}

	static GameObject UiPrefab(string name, params Type[] components)
	{
		// Prefabs are not under the root, so the layer is set here to match the UI camera's mask.
		GameObject prefab = Prefab(name, components);
		prefab.layer = UiLayer;
		return prefab;
	}

	static void Objectives(GameObject parent, string name, GameObject panel, MainObjectivePanel.OBJECTIVE_TYPE type)
	{
		// Every call passes the objective panel as both parent and target.
		ObjectiveButton button = Button(parent, name, typeof(ObjectiveButton)).GetComponent<ObjectiveButton>();
		button.panel = panel.GetComponent<MainObjectivePanel>();
		button.type = type;
	}

	static GameObject Toggle(GameObject parent, string name, Type script, bool on, string text)
	{
		// The checkbox and its script go on one button, with a child "Label" for its text.
		GameObject box = Button(parent, name, typeof(UICheckbox), script);
		box.GetComponent<UICheckbox>().startsChecked = on;
		Label(box, "Label", text);
		return box;
	}

	static UICheckbox Tab(GameObject purchase, string name, PurchasePanel.PANEL_TYPE type)
	{
		// The tab's script is given the PurchasePanel and its PANEL_TYPE. Its label reads
		// "Crystals" or "Tickets" by type.
		GameObject tab = Button(purchase, name, typeof(UICheckbox), typeof(PurchaseCheckbox));
		tab.GetComponent<UICheckbox>().radioButtonRoot = purchase.transform;
		tab.GetComponent<UICheckbox>().startsChecked = type == PurchasePanel.PANEL_TYPE.COIN;
		tab.GetComponent<PurchaseCheckbox>().parentPanel = purchase.GetComponent<PurchasePanel>();
		tab.GetComponent<PurchaseCheckbox>().type = type;
		Label(tab, "Label", type == PurchasePanel.PANEL_TYPE.COIN ? "Crystals" : "Tickets");
		return tab.GetComponent<UICheckbox>();
	}

	/// <summary>A leaderboard row: these labels, a picture shown once loaded, backgrounds, a hidden rival-bonus button.</summary>
	static GameObject LeaderRow(string name, params string[] labels)
	{
		// The row has a BoxCollider. Its "picture" and rival "bonus" button start inactive, and
		// the bonus is held in LeaderItem.bonusButton.
		GameObject row = UiPrefab(name, typeof(BoxCollider), typeof(LeaderItem));
		foreach (string label in labels) Label(row, label, "");
		Obj("picture", row, typeof(UITexture)).SetActive(false);
		Sprite(row, "background", "leader_back");
		Sprite(row, "rankback", "rank_back");
		GameObject bonus = Button(row, "bonus", typeof(UIButton), typeof(RivalBonusButton));
		bonus.SetActive(false);
		row.GetComponent<LeaderItem>().bonusButton = bonus;
		return row;
	}

	/// <summary>A SkinItem: the hero's select button (its "buy" unlocks the archer and the wizard) and its skin's, bought with crystals.</summary>
	static void Hero(GameObject grid, string name, CharacterManager.CHARACTER_INDEX hero, CharacterManager.CHARACTER_SKIN skin, GameObject store)
	{
		SkinItem item = Obj(name, grid, typeof(SkinItem)).GetComponent<SkinItem>();
		item.charIndex = hero;
		item.skinIndex = skin;
		GameObject select = Button(item.gameObject, "default", typeof(UIButton), typeof(SelectCharacterButton));
		select.GetComponent<SelectCharacterButton>().index = hero;
		Sprite(select, "Background", "WindowCaption");
		GameObject heroBuy = Button(select, "buy", typeof(UIButton));
		// The knight's "buy" button gets no clip player, script or label. The archer and wizard
		// cost 20000, and every skin costs 30000; all of these buy buttons play the store clip
		// forward.
		if (hero != CharacterManager.CHARACTER_INDEX.CHARACTER_KNIGHT)
		{
			Play(heroBuy, store, Window, Direction.Forward);
			BuyCharacterButton heroBuyer = heroBuy.AddComponent<BuyCharacterButton>();
			heroBuyer.price = 20000;
			heroBuyer.character = hero;
			Label(heroBuy, "Label", "");
		}
		GameObject skinButton = Button(item.gameObject, "skin_1", typeof(UIButton), typeof(SelectSkinButton));
		skinButton.GetComponent<SelectSkinButton>().index = skin;
		Sprite(skinButton, "Background", "WindowCaption");
		GameObject buy = Button(skinButton, "buy", typeof(UIButton));
		Play(buy, store, Window, Direction.Forward);
		BuySkinButton buyer = buy.AddComponent<BuySkinButton>();
		buyer.price = 30000;
		buyer.skin = skin;
		Label(buy, "Label", "");
	}
}
