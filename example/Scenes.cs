/*
 * Builds the game's two scenes and its Resources prefabs in code and registers them with Engine.
 * Install hands Menu and Battle to Engine.scenes by build index, and Asset to Engine.assets, which
 * answers Resources.Load. The scene builders create objects with Make, attach components with Add
 * and fill their public fields with the panels, labels and buttons made alongside them. Asset
 * matches a path to a prefab builder. Tower, hero, enemy and wave numbers are read by field name
 * from EditorData.baseData through reflection in Stat and WaveList. The static flags counter
 * numbers the flags across all lanes of one level or duel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// The host's part: Unity would build the scenes and the Resources prefabs from asset files; here
// they are made in code, with blank sprites for art and numbers from EditorData.baseData.
public static class Scenes {

	/// <summary>
	/// Running count of flags made by Lane. Level and Duel reset it to zero before making their
	/// lanes, so a level's flags are Flag1 to Flag6 and a duel's are Flag1 to Flag12.
	/// </summary>
	static int flags;

	public static void Install () {
		// Runs before any builder is registered, because Stat and WaveList read
		// EditorData.baseData whenever a scene or prefab is built.
		EditorData.GetAllData();
		// Index 0 is the scene that Application.LoadLevel(0) builds; FindMatch loads index 1 to
		// start a duel.
		Engine.scenes[0] = Menu;
		Engine.scenes[1] = Battle;
		// Engine.Load caches every non-null result by path, so each prefab is built only once.
		Engine.assets = Asset;
	}

	// menu: map of levels, shops, heroes, wheel, result
	static void Menu () {
		// The camera is kept because every level button's WorldInput gets it below.
		Camera camera = MainCamera();
		Sound();
		Add<EnergyController>(Make("EnergyController"));
		Add<MenuAnimationScript>(Make("MenuAnimation"));

		GameObject store = Make("Store");
		UIInnApp inApp = Add<UIInnApp>(store);
		// Panel adds a Close button wired to inApp.Close and hides the store. The store is also
		// handed to UIResources, HeroUI and UISpin through their shop and panel fields.
		Panel(store, inApp.Close);
		// There is one button per pack, named by its amount (for example gold1540), and its click
		// passes that amount to BuyGold.
		foreach (int count in new[] { 1540, 3390, 5550, 8010, 10780 }) { int c = count; Button("gold" + c, store, () => inApp.BuyGold(c)); }
		foreach (int count in new[] { 250, 500 }) { int c = count; Button("mana" + c, store, () => inApp.BuyMana(c)); }
		foreach (int count in new[] { 25, 50 }) { int c = count; Button("crystal" + c, store, () => inApp.BuyCrystal(c)); }

		// Shared popups: noMana goes to every level button and to the victory screen, and noGold
		// goes to the booster and tower panels.
		GameObject noMana = Panel(Make("NoManaPanel"));
		GameObject noGold = Panel(Make("NoGoldPanel"));
		GameObject locked = Panel(Make("LockPanel"));
		// Preloader starts hidden and loader starts inactive; both are handed to every WorldInput.
		GameObject preloader = Hidden("Preloader");
		GameObject loader = Label("Loader", null, "LOADING...").gameObject;
		loader.SetActive(false);

		GameObject resources = Make("Resources");
		UIResources ui = Add<UIResources>(resources);
		ui.goldLabel = Label("Gold", resources);
		ui.manaLabel = Label("Mana", resources);
		ui.crystalLabel = Label("Crystal", resources);
		ui.shop = store;
		// The tutorial label carries a Tutorials component, whose OnEnable and OnDisable set
		// Tutorials.isTutOpen. It starts inactive, so it does not count as open.
		ui.Tutorials = Label("Tutorial", resources, "TAP A LEVEL TO PLAY").gameObject;
		Add<Tutorials>(ui.Tutorials);
		ui.Tutorials.SetActive(false);

		GameObject map = Make("Map");
		// The map art and collider are 20.48 by 15.36 world units, the same size as the battle
		// background and field.
		Art(map, 20.48f, 15.36f);
		Add<BoxCollider>(map).size = new Vector3(20.48f, 15.36f, 1);
		Add<MapMovement>(map);
		GameObject levels = Make("Levels");
		// Level numbers start at 1 and continue while EditorData.BaseData has a field named
		// levelsN, so N such fields give N buttons.
		for (int n = 1; WaveList(n) != null; n++) {
			// Buttons are laid out eight per row, 1.6 apart starting at x -5.6, with rows 3 apart
			// starting at y -3. For level 10, (n-1) is 9, giving x = -5.6 + 1*1.6 = -4.0 and y =
			// -3 + 1*3 = 0.
			GameObject button = Make("Level" + n, levels, -5.6f + (n - 1) % 8 * 1.6f, -3 + (n - 1) / 8 * 3);
			WorldInput input = Add<WorldInput>(button);
			// WorldInput takes a zero-based index, one less than the button's number.
			input._level = n - 1;
			input.white = Hidden("White", button);
			input.red = Hidden("Red", button);
			input.panel = noMana;
			input.preloader = preloader;
			input.loader = loader;
			input.lockPanel = locked;
			input.mainCamera = camera;
			Art(button);
			Add<BoxCollider>(button);
		}

		GameObject heroes = Make("Heroes");
		HeroUI heroUI = Add<HeroUI>(heroes);
		Panel(heroes, heroUI.Close);
		// There are ten prices, the first of them 0, one for each of the ten buttons made below.
		heroUI.prices = new[] { 0, 25, 50, 75, 100, 125, 150, 175, 200, 250 };
		heroUI.panel = store;
		heroUI.buttons = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			// Buttons are named 0 to 9. Because b is declared inside the loop, each listener
			// passes its own button to SelectHero.
			GameObject b = Make(i + "", heroes);
			Add<Button>(b).onClick.AddListener(() => heroUI.SelectHero(b));
			Hidden("Available", b);
			Hidden("Selected", b);
			// The Price label sits inside the hidden Locked child.
			Label("Price", Hidden("Locked", b));
			heroUI.buttons[i] = b;
		}

		GameObject wheel = Make("Spin");
		UISpin spin = Add<UISpin>(wheel);
		Panel(wheel, spin.Close);
		spin.wheel = Make("Wheel", wheel).transform;
		spin.panel = store;
		spin.reward = Label("Reward", wheel);
		spin.spinText = Label("SpinText", wheel, "SPIN 5");
		Button("Spin", wheel, spin.Spin);

		GameObject boosters = Make("Boosters");
		UIBooster booster = Add<UIBooster>(boosters);
		// No close action is given, so the Close button only deactivates the boosters object.
		Panel(boosters, null);
		booster.meteorCount = Label("MeteorCount", boosters);
		booster.quagmireCount = Label("QuagmireCount", boosters);
		booster.panel = noGold;
		booster.mainStore = boosters;
		Button("BuyMeteor", boosters, booster.BuyMeteor);
		Button("BuyQuagmire", boosters, booster.BuyQuagmire);

		GameObject towers = Make("Towers");
		Panel(towers, null);
		// Six tower rows with ids 0 to 5, each with four hidden level marks, Level0 to Level3.
		for (int id = 0; id < 6; id++) {
			GameObject row = Make("Tower" + id, towers);
			UITower tower = Add<UITower>(row);
			tower.id = id;
			tower.levels = new GameObject[4];
			for (int l = 0; l < 4; l++) tower.levels[l] = Hidden("Level" + l, row);
			tower.priceLabel = Label("Price", row);
			tower.upgrade = Button("Upgrade", row, tower.Upgrade);
			Label("Text", tower.upgrade.gameObject, "UPGRADE");
			Add<Image>(Make("Coin", tower.upgrade.gameObject));
			tower.back = Add<Image>(Make("Back", row));
			// Blank makes a new 1 by 1 sprite on every call, so each row gets its own lock sprite.
			tower.lockBack = Blank("lock");
			tower.panel = noGold;
			tower.panelTower = towers;
		}

		GameObject duel = Make("DuelPanel");
		FindMatch match = Add<FindMatch>(duel);
		Label("Searching", duel, "SEARCHING FOR AN OPPONENT...");
		// The duel panel stays inactive until FindMatch.OpenPvP activates it and starts
		// connecting.
		duel.SetActive(false);

		GameObject buttons = Make("Buttons");
		// ButtonsAnimation.MoveOut plays the MoveOut state on this Animator.
		Add<Animator>(buttons);
		Add<ButtonsAnimation>(buttons);
		Button("HeroesButton", buttons, heroUI.Open);
		Button("WheelButton", buttons, spin.Open);
		Button("StoreButton", buttons, inApp.Open);
		// Boosters and towers have no Open method, so their buttons only activate the objects.
		Button("BoostersButton", buttons, () => boosters.SetActive(true));
		Button("TowersButton", buttons, () => towers.SetActive(true));
		Button("DuelButton", buttons, match.OpenPvP);

		GameObject victory = Make("Victory");
		UIVictory result = Add<UIVictory>(victory);
		result.stars = new Image[3];
		for (int i = 0; i < 3; i++) result.stars[i] = Add<Image>(Make("Star" + (i + 1), victory));
		result.coins = Label("Coins", victory);
		result.crystals = Label("Crystals", victory);
		result.hero = Add<Image>(Make("Hero", victory));
		// The Win and Lose labels are kept as GameObjects and both start hidden.
		result.isWin = Label("Win", victory, "VICTORY").gameObject;
		result.isLose = Label("Lose", victory, "DEFEAT").gameObject;
		result.isWin.SetActive(false);
		result.isLose.SetActive(false);
		result.heroes = new Sprite[10];
		for (int i = 0; i < 10; i++) result.heroes[i] = Blank("hero" + i);
		result.pvp = match;
		result.panel = noMana;
		result.buttonsArea = Make("ButtonsArea", victory);
		// Only Next is stored on the result screen; the Replay and Close buttons are not kept.
		result.next = Button("Next", result.buttonsArea, result.LoadNext).gameObject;
		Button("Replay", result.buttonsArea, result.LoadReplay);
		Button("Close", result.buttonsArea, result.Close);

		Add<EditorLoader>(Make("EditorLoader"));
	}

	// battle: a campaign level or a duel
	static void Battle () {
		// The battle camera is not stored. ClickToMove reaches it through Camera.main, which finds
		// it by the MainCamera tag.
		MainCamera();
		Sound();
		Add<EnergyController>(Make("EnergyController"));
		GameObject background = Make("Background");
		Art(background, 20.48f, 15.36f);
		Add<AspectRatioFitter>(background);

		GameObject world = Make("World");
		WorldController controller = Add<WorldController>(world);
		controller.coinsError = Label("CoinsError", world, "NOT ENOUGH COINS").gameObject;
		controller.coinsError.SetActive(false);
		controller.goldText = Label("Gold", world);
		controller.livesText = Label("Lives", world);
		controller.winText = Label("WinText", world);
		controller.loseText = Label("LoseText", world);
		controller.wavesText = Label("Waves", world);
		controller.healthBar = Add<Image>(Make("HealthBar", world));
		controller.Tutorials = Label("Tutorial1", world, "TAP A FLAG TO BUILD A TOWER").gameObject;
		controller.TutorialsLevel2 = Label("Tutorial2", world, "TAP THE FIELD TO MOVE YOUR HERO").gameObject;
		controller.Tutorials.SetActive(false);
		controller.TutorialsLevel2.SetActive(false);
		controller.mudBoard = Make("MudBoard", null, 4.5f, 2.8f);
		// Make already placed the board at (4.5, 2.8, 0); this line moves it to z -1. It is then
		// put on layer 4, tagged mudboard, and given a 3 by 1.5 2D collider.
		controller.mudBoard.transform.position = new Vector3(4.5f, 2.8f, -1);
		controller.mudBoard.layer = 4;
		controller.mudBoard.tag = "mudboard";
		Add<BoxCollider2D>(controller.mudBoard).size = new Vector2(3, 1.5f);
		// Both booster buttons are made as children of Attack.
		controller.attack = Make("Attack");

		MeteorBooster meteor = Add<MeteorBooster>(Make("MeteorBooster", controller.attack));
		meteor.button = Add<Button>(meteor.gameObject);
		meteor.button.onClick.AddListener(meteor.Click);
		meteor.countText = Label("Count", meteor.gameObject);
		// Aim adds a child named Aim carrying a disabled TweenScale.
		meteor.twAlpha = Aim(meteor.gameObject);
		// Prefab calls Resources.Load, which reaches Asset below, where Meteor is built along with
		// Explosion.
		meteor.prefab = Prefab("Meteor");
		QuagmireBooster quagmire = Add<QuagmireBooster>(Make("QuagmireBooster", controller.attack));
		quagmire.button = Add<Button>(quagmire.gameObject);
		quagmire.button.onClick.AddListener(quagmire.Click);
		quagmire.countText = Label("Count", quagmire.gameObject);
		quagmire.twAlpha = Aim(quagmire.gameObject);
		quagmire.prefab = Prefab("Quagmire");

		GameObject pauseMenu = Make("PauseMenu");
		UIPause pause = Add<UIPause>(pauseMenu);
		pause.toggle = Add<Toggle>(Make("Mute", pauseMenu));
		pause.toggle.onValueChanged.AddListener(pause.OnMute);
		// NoEnergyPanel and ExitPanel are top-level popups rather than children of the pause menu,
		// so hiding pauseMenu leaves them untouched.
		pause.panel = Panel(Make("NoEnergyPanel"));
		pause.exitPanel = Panel(Make("ExitPanel"));
		Button("Home", pause.exitPanel, pause.LoadHome);
		Button("Back", pauseMenu, pause.Back);
		// Home on the exit panel and Home in the pause menu both call LoadHome.
		Button("Home", pauseMenu, pause.LoadHome);
		Button("Replay", pauseMenu, pause.LoadReplay);
		pauseMenu.SetActive(false);
		// The pause button has no parent, so it stays visible while the pause menu is hidden.
		Button("Pause", null, pause.Open);

		GameObject unlock = Make("Unlock");
		UIUnlock panel = Add<UIUnlock>(unlock);
		panel.text = Label("Text", unlock);
		panel.header = Label("Header", unlock);
		panel.image = Add<Image>(Make("Image", unlock));
		// Levels 2, 4, 9 and 12 pair by index with the names, texts and images below. They match
		// the unlock levels that Builder gives towers 2, 3, 4 and 6.
		panel.levels = new[] { 2, 4, 9, 12 };
		panel.names = new[] { "NEW TOWER", "NEW TOWER", "NEW TOWER", "NEW TOWER" };
		panel.texts = new[] { "Tower 2 is ready to build.", "Tower 3 is ready to build.", "Tower 4 is ready to build.", "Tower 6 is ready to build." };
		panel.images = new[] { Blank("tower2-preview"), Blank("tower3-preview"), Blank("tower4"), Blank("tower6") };
		Button("OK", unlock, panel.OK);
	}

	// Resources prefabs, by path
	static Object Asset (string path) {
		// An unknown path returns null. Engine.Load caches only non-null results, so an unknown
		// path is rebuilt and asked again on every load.
		switch (path) {
			case "TowerBuilder/TowerBuilder": return Builder();
			case "TowerBuilder/TowerInfo": return Info();
			case "Pvp/PvpBot": return Duel("PvpBot");
			case "Pvp/Pvp": return Duel("Pvp");
			case "PhotonConnecter": return Connecter();
			case "Enemy": return Enemy(path, false);
			case "EnemyAir": return Enemy(path, true);
			// Ammo1, HeroAmmo and EnemyAmmo are the same Tower1 ammo under different names.
			case "Ammo1": case "HeroAmmo": case "EnemyAmmo": return Ammo<Tower1>(path);
			// Ammo2 loads the Glue prefab, so building Ammo2 also builds Glue.
			case "Ammo2": GameObject ammo = Ammo<Tower2>(path); ammo.GetComponent<Tower2>().glue = Prefab("Glue"); return ammo;
			case "Ammo4": return Ammo<Tower4>(path);
			// Glue lasts for the tower2Duration stat, Quagmire for a fixed 5, and Explosion for 1,
			// with PlayDeath added.
			case "Glue": return Glue(path, Stat("tower2Duration"));
			case "Quagmire": return Glue(path, 5);
			case "Explosion": return Add<PlayDeath>(Glue(path, 1)).gameObject;
			case "Meteor": Meteor meteor = Add<Meteor>(Art(Make(path)).gameObject); meteor.explosion = Prefab("Explosion"); return meteor.gameObject;
		}
		// Substring(13) skips the Levels/level- prefix, so Levels/level-7 gives Level(7). A level
		// with no wave list gives null, and a non-number after the prefix makes int.Parse throw.
		if (path.StartsWith("Levels/level-")) return Level(int.Parse(path.Substring(13)));
		// This case is tested before the plain Hero case, which would also match HeroPvp paths.
		// Substring(7) drops Heroes/, and any digits from index 14 on are the hero number, 1 if
		// there are none; for example, Heroes/HeroPvp3 gives the name HeroPvp3, n 3 and pvp true.
		if (path.StartsWith("Heroes/HeroPvp")) return Hero(path.Substring(7), path.Length > 14 ? int.Parse(path.Substring(14)) : 1, true);
		// Heroes/Hero2 gives n 2, and Heroes/Hero, whose length is exactly 11, gives n 1.
		if (path.StartsWith("Heroes/Hero")) return Hero(path.Substring(7), path.Length > 11 ? int.Parse(path.Substring(11)) : 1, false);
		// Only paths with exactly one character after Tower match: Tower3 gives 3 through path[5]
		// - '0', while Tower10 fails the length test.
		if (path.StartsWith("Tower") && path.Length == 6) return Tower(path[5] - '0');
		return null;
	}

	/// <summary>
	/// The tower builder menu has six build buttons and starts closed at scale zero.
	/// </summary>
	static GameObject Builder () {
		GameObject root = Make("TowerBuilder");
		Closed(root);
		// The level needed to unlock each tower, indexed by tower number minus one; towers 1 and 5
		// need 0.
		int[] unlocks = { 0, 2, 4, 9, 0, 12 };
		for (int n = 1; n <= 6; n++) {
			GameObject button = Make("Build" + n, root);
			TowerBuilder builder = Add<TowerBuilder>(button);
			builder.id = n - 1;
			builder.unlock = unlocks[n - 1];
			builder.cost = (int)Stat("tower" + n + "Cost");
			builder.text = Add<TextMesh>(button);
			Add<MeshRenderer>(button);
			Add<SortingLayerExposer>(button).SortingLayerName = "UI";
			// Loading Tower1 to Tower6 here builds all six tower prefabs the first time the
			// builder is loaded.
			builder.towerPrefab = Prefab("Tower" + n);
			Art(button);
			Add<BoxCollider>(button);
		}
		return root;
	}

	static GameObject Info () {
		GameObject root = Make("TowerInfo");
		Closed(root);
		foreach (bool upgrade in new[] { true, false }) {
			// Upgrade sits on the left at (-0.8, 0.8) and Sell on the right at (0.8, 0.8).
			TowerMenu menu = Add<TowerMenu>(Make(upgrade ? "Upgrade" : "Sell", root, upgrade ? -0.8f : 0.8f, 0.8f));
			menu.isUpgrade = upgrade;
			menu.button = Art(menu.gameObject);
			menu.costLabel = Add<TextMesh>(menu.gameObject);
			menu.upgradeSprite = Blank("upgrade");
			menu.lockSprite = Blank("lock");
			Add<BoxCollider>(menu.gameObject);
		}
		return root;
	}

	static GameObject Tower (int n) {
		GameObject go = Make("Tower" + n);
		// Tower 3 gets a Tower3 component; every other tower gets the base Attack.
		Attack attack = n == 3 ? Add<Tower3>(go) : Add<Attack>(go);
		Add<Tower>(go);
		Add<PhotonView>(go);
		Add<BoxCollider>(go);
		Art(go);
		attack.id = n - 1;
		int cost = (int)Stat("tower" + n + "Cost");
		float damage = Stat("tower" + n + "Damage");
		// Cost per upgrade level is base, base, one and a half times base (integer division), then
		// double. A cost of 70 gives 70, 70, 105, 140.
		attack.cost = new[] { cost, cost, cost * 3 / 2, cost * 2 };
		// Damage multipliers are 1, 1.25, 1.5 and 2, so a damage of 8 gives 8, 10, 12, 16.
		attack.damage = new[] { damage, damage * 1.25f, damage * 1.5f, damage * 2 };
		attack.range = Stat("tower" + n + "Range");
		attack.fireRate = Stat("tower" + n + "FireRate");
		attack.levels = new GameObject[4];
		for (int l = 0; l < 4; l++) attack.levels[l] = Art(Hidden("Level" + l, go)).gameObject;
		// Of the four level marks, only Level0 starts shown.
		attack.levels[0].SetActive(true);
		// Tower 3 fires through a hidden Beam child; tower 2 uses Ammo2, towers 4 and 6 use Ammo4,
		// and towers 1 and 5 use Ammo1.
		attack.ammo = n == 3 ? Hidden("Beam", go) : Prefab(n == 2 ? "Ammo2" : n == 4 || n == 6 ? "Ammo4" : "Ammo1");
		return go;
	}

	static GameObject Hero (string name, int n, bool pvp) {
		// PvP heroes start at y -2.5 and campaign heroes at y -0.8.
		GameObject go = Make(name, null, 0, pvp ? -2.5f : -0.8f);
		HeroController hero = Add<HeroController>(go);
		hero.id = n;
		hero.isPVP = pvp;
		hero.maxHealth = Stat("hero" + n + "Health");
		hero.damage = Stat("hero" + n + "Damage");
		hero.fireRate = Stat("hero" + n + "FireRate");
		hero.range = Stat("hero" + n + "Range");
		hero.speed = Stat("hero" + n + "Speed");
		hero.revive = Stat("hero" + n + "Revive");
		hero.shootAnimator = Add<Animator>(go);
		// Odd hero numbers get HeroAmmo as their projectile; even ones get none.
		hero.projectile = n % 2 == 1 ? Prefab("HeroAmmo") : null;
		hero.ammoPoint = new Vector3(0.3f, 0.5f, 0);
		hero.healthBar = Make("HealthBar", go, 0, 0.8f).transform;
		Add<PolyNavAgent>(go);
		Add<ClickToMove>(go);
		Add<PhotonView>(go);
		Art(go);
		return go;
	}

	static GameObject Enemy (string name, bool air) {
		GameObject go = Make(name);
		Enemy enemy = Add<Enemy>(go);
		enemy.health = Stat("enemyHealth");
		enemy.damage = Stat("enemyDamage");
		enemy.range = Stat("enemyRange");
		enemy.fireRate = Stat("enemyFireRate");
		enemy.speed = Stat("enemySpeed");
		enemy.gold = (int)Stat("enemyGold");
		enemy.isAir = air;
		// Enemies copy the tower2Slow stat, which Enemy.Update uses as the speed factor on glue.
		enemy.slow = Stat("tower2Slow");
		enemy.projectile = Prefab("EnemyAmmo");
		Add<PolyNavAgent>(go);
		Art(go);
		return go;
	}

	static GameObject Ammo<T> (string name) where T : Ammo, new() {
		GameObject go = Make(name);
		Add<T>(go);
		Art(go);
		return go;
	}

	static GameObject Glue (string name, float time) {
		GameObject go = Make(name);
		Add<Glue>(go).time = time;
		Art(go);
		return go;
	}

	static GameObject Connecter () {
		GameObject go = Make("PhotonConnecter");
		Add<PVPState>(go);
		Add<PhotonView>(go);
		return go;
	}

	static GameObject Level (int n) {
		// Returns null when EditorData has no levelsN field, and Asset passes that null on.
		if (WaveList(n) == null) return null;
		GameObject root = Make("level-" + n);
		Field(root);
		flags = 0;
		// A single lane at y 0 that spans 3.7 up and down. The empty level string names its spawn
		// Spawn and its exit Exit.
		Lane(root, "", 0, 3.7f, Waves(n));
		return root;
	}

	static GameObject Duel (string name) {
		GameObject root = Make(name);
		Field(root);
		flags = 0;
		// Two lanes at y 1.8 and -1.8 with suffixes PvP1 and PvP2, both using level 1's waves.
		// Flags Flag1 to Flag6 land on PvP1 and Flag7 to Flag12 on PvP2.
		Lane(root, "PvP1", 1.8f, 1.8f, Waves(1));
		Lane(root, "PvP2", -1.8f, 1.8f, Waves(1));
		return root;
	}

	static void Field (GameObject root) {
		GameObject field = Make("Field", root);
		Art(field, 20.48f, 15.36f);
		Add<BoxCollider>(field).size = new Vector3(20.48f, 15.36f, 1);
		Add<MapInput>(field);
	}

	// a path from the spawn to the exit, its nav map and three pairs of flags
	static void Lane (GameObject root, string level, float y, float height, Spawn.Wave[] waves) {
		GameObject nav = Make("@PolyNav2D", root, 0, y);
		// The nav map is on layer 4, the same layer as the battle's mud board.
		nav.layer = 4;
		Add<PolyNav2D>(nav);
		PolygonCollider2D area = Add<PolygonCollider2D>(nav);
		// A rectangle 13.3 wide, from x -6.65 to 6.65 and from -height to height, relative to the
		// lane.
		area.points = new[] { new Vector2(-6.65f, -height), new Vector2(6.65f, -height), new Vector2(6.65f, height), new Vector2(-6.65f, height) };
		area.enabled = false;
		// The spawn at x -6 and the exit at x 6 both carry the lane suffix. Enemy.Start finds its
		// goal by the name Exit plus its level field, so these names must keep that form.
		Spawn spawn = Add<Spawn>(Make("Spawn" + level, root, -6, y));
		spawn.level = level;
		spawn.waves = waves;
		Make("Exit" + level, root, 6, y);
		// Flags stand at x -5.5, 0 and 5.5, one above and one below the lane at y ±1.
		foreach (float x in new[] { -5.5f, 0, 5.5f }) {
			foreach (float side in new[] { 1f, -1f }) {
				GameObject flag = Make("Flag" + (++flags), root, x, y + side);
				Add<FlagClick>(flag);
				Add<BoxCollider>(flag);
				Art(flag);
			}
		}
	}

	static Spawn.Wave[] Waves (int level) {
		List<EditorData.EditorWave> list = WaveList(level);
		Spawn.Wave[] waves = new Spawn.Wave[list.Count];
		for (int i = 0; i < waves.Length; i++) {
			Spawn.WaveEnemy enemies = new Spawn.WaveEnemy();
			// A wave whose wave value is 1 sends air enemies; any other value sends ground
			// enemies.
			enemies.enemy = Prefab(list[i].wave == 1 ? "EnemyAir" : "Enemy");
			enemies.count = list[i].enemiesCount;
			enemies.speed = Stat("enemySpeed");
			waves[i] = new Spawn.Wave();
			// Each wave holds a single group, placed in interval, and an empty enemiesCount array;
			// every group moves at the enemySpeed stat.
			waves[i].enemiesCount = new Spawn.EnemyObjects[0];
			waves[i].interval = new[] { enemies };
		}
		return waves;
	}

	static List<EditorData.EditorWave> WaveList (int level) {
		// Looks up a field named levels plus the number, for example levels3 for level 3, and
		// returns null when there is none.
		var field = typeof(EditorData.BaseData).GetField("levels" + level);
		// The field must hold a List of EditorWave, or the cast throws.
		return field == null ? null : (List<EditorData.EditorWave>)field.GetValue(EditorData.baseData);
	}

	static float Stat (string name) {
		// A missing field name makes GetField return null and the call then throws.
		// Convert.ToSingle turns any numeric field into a float, so int stats also work.
		return Convert.ToSingle(typeof(EditorData.BaseData).GetField(name).GetValue(EditorData.baseData));
	}

	// helpers
	static Camera MainCamera () {
		GameObject go = Make("MainCamera");
		go.tag = "MainCamera";
		// z -10 puts the camera in front of the objects, which Make places at z 0.
		go.transform.position = new Vector3(0, 0, -10);
		return Add<Camera>(go);
	}

	static void Sound () {
		GameSoundController sound = Add<GameSoundController>(Make("GameSound"));
		sound.source = Add<AudioSource>(sound.gameObject);
		// The clips are empty objects that only carry a name.
		sound.button = new AudioClip { name = "button" };
		sound.startWave = new AudioClip { name = "startWave" };
		sound.death = new AudioClip { name = "death" };
	}

	static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform);
		// localPosition is set after parenting, so x and y are relative to the parent.
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static T Add<T> (GameObject go) where T : Component, new() {
		return go.AddComponent<T>();
	}

	static GameObject Hidden (string name, GameObject parent = null) {
		GameObject go = Make(name, parent);
		go.SetActive(false);
		return go;
	}

	static Text Label (string name, GameObject parent, string text = "") {
		Text label = Add<Text>(Make(name, parent));
		label.text = text;
		return label;
	}

	static Button Button (string name, GameObject parent, Action onClick) {
		Button button = Add<Button>(Make(name, parent));
		button.onClick.AddListener(onClick);
		return button;
	}

	// a popup: tagged "Panel" (it stops a level load), closed at start, with its Close button
	static GameObject Panel (GameObject panel, Action close = null) {
		panel.tag = "Panel";
		// With no close action, the Close button only deactivates this panel, which the lambda
		// captures.
		Button("Close", panel, close ?? (() => panel.SetActive(false)));
		panel.SetActive(false);
		return panel;
	}

	/// <summary>
	/// A closed menu sits at scale zero with a disabled 0.2-second TweenScale starting from zero.
	/// ClickToMove treats any non-zero scale on TowerBuilder or TowerInfo as an open menu, and
	/// Tower.OnMouseUp plays the tween forward.
	/// </summary>
	static TweenScale Closed (GameObject root) {
		TweenScale tween = Add<TweenScale>(root);
		tween.from = Vector3.zero;
		tween.duration = 0.2f;
		tween.enabled = false;
		root.transform.localScale = Vector3.zero;
		return tween;
	}

	static TweenScale Aim (GameObject booster) {
		TweenScale tween = Add<TweenScale>(Make("Aim", booster));
		tween.enabled = false;
		return tween;
	}

	static Sprite Blank (string name) {
		return new Sprite(name, 1, 1);
	}

	static SpriteRenderer Art (GameObject go, float width = 1, float height = 1) {
		SpriteRenderer art = Add<SpriteRenderer>(go);
		// The sprite is named after the object and has the given width and height.
		art.sprite = new Sprite(go.name, width, height);
		return art;
	}

	static GameObject Prefab (string path) {
		// The cast throws if the path loads something other than a GameObject; a null result stays
		// null.
		return (GameObject)Resources.Load(path);
	}
}
