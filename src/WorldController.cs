/*
 * Sets up and runs a battle scene from static settings. Awake builds the tower-builder and
 * tower-info menus from Resources and resets lives, time scale and the shared enemy list. It then
 * loads one of three worlds (a bot PVP map, an online PVP map, or a campaign level chosen by
 * WorldInput.level) and creates that world's hero prefabs, handing each the shared healthBar.
 * Update mirrors the static gold and lives into the UI; once lives reach zero, it slows time to a
 * stop and loads scene 0. The first two campaign levels may also show a one-time tutorial.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class WorldController : MonoBehaviour
{

    /// <summary>
    /// isPVP and isOnline are static and are only read here, in Awake, to choose the world; this
    /// class never resets them.
    /// </summary>
    public static bool isPVP = false;
    public static bool isOnline = false;
    /// <summary>
    /// Set true in Update when lives run out; this class never sets it back to false.
    /// </summary>
    public static bool isLose = false;
    /// <summary>
    /// Static; this class only displays it, each frame in Update.
    /// </summary>
    public static int gold = 0;
    /// <summary>
    /// Awake resets it to 20; Update treats zero or below as a loss.
    /// </summary>
    public static int lives = 0;

    /// <summary>
    /// Awake hands this object to every TowerBuilder and to the TowerMenu.
    /// </summary>
    public GameObject coinsError;

    public Text goldText;
    public Text livesText;
    public Text winText;
    public Text loseText;
    public Text wavesText;

    public Image healthBar;

    public GameObject attack;
    public GameObject mudBoard;

    public GameObject Tutorials;
    public GameObject TutorialsLevel2;
    /// <summary>
    /// Stays null on campaign level index 0, where no hero is created.
    /// </summary>
    GameObject currentHero;

    GameObject tBuilder;
    GameObject tInfo;

    void Awake()
    {

        // Both menus are created at this object's position and given coinsError before they are
        // activated.
        tBuilder = Instantiate(Resources.Load("TowerBuilder/TowerBuilder"), gameObject.transform.position, Quaternion.identity) as GameObject;
        TowerBuilder[] builders = tBuilder.GetComponentsInChildren<TowerBuilder>();

        for (int i = 0; i < builders.Length; i++)
        {
            builders[i].CoinsError = coinsError;
        }

        tBuilder.SetActive(true);

        tInfo = Instantiate(Resources.Load("TowerBuilder/TowerInfo"), gameObject.transform.position, Quaternion.identity) as GameObject;

        tInfo.GetComponentInChildren<TowerMenu>().CoinsError = coinsError;

        tInfo.SetActive(true);

        // Lives start at 20 in every mode.
        lives = 20;

        // Reset
		Time.timeScale = 1;

		// Time.timeScale is reset to 1 just above because a lost battle leaves it at 0, and it
		// persists across scene loads. Enemy.enemies is static, so without this it would keep
		// entries from the previous scene.
		Enemy.enemies.Clear();

        // isSound is stored inverted: 0, the default, gives volume 1, and any other value mutes.
        AudioListener.volume = PlayerPrefs.GetInt("isSound", 0) == 0 ? 1 : 0;


        // Offline PVP against a bot loads Pvp/PvpBot and creates two heroes from the saved
        // SelectedHero index.
        if (isPVP && !isOnline)
        {
            GameObject world = Instantiate(Resources.Load("Pvp/PvpBot")) as GameObject;
            Spawn[] spawn = world.GetComponentsInChildren<Spawn>();
            for (var i = 0; i < spawn.Length; i++)
            {
                spawn[i].waveLabel = wavesText;
            }
            world.SetActive(true);

            attack.SetActive(false);
            mudBoard.SetActive(false);

            // Indexing needs at least two PolyNav2D objects. Offline, maps[0] becomes current and
            // maps[1] becomes Second; the online branch swaps them.
            PolyNav2D[] maps = FindObjectsOfType<PolyNav2D>();
            PolyNav2D.current = maps[0];
            PolyNav2D.Second = maps[1];


            // Index 0 loads the unnumbered prefab, and index n loads the name with n+1 appended.
            // For example, SelectedHero 2 loads Heroes/HeroPvp3 and Heroes/Hero3.
            int selectedHero = PlayerPrefs.GetInt("SelectedHero", 0);

            if (selectedHero == 0)
            {

                GameObject pvpHero = Instantiate(Resources.Load("Heroes/HeroPvp")) as GameObject;
                pvpHero.GetComponent<HeroController>().healthBar2 = healthBar;
                pvpHero.SetActive(true);
                // The tags set the two heroes apart: heropvp2 marks the one stored in
                // HeroController.pvpinstance, and heropvp1 marks the one stored in
                // HeroController.instance.
                pvpHero.tag = "heropvp2";
                HeroController.pvpinstance = pvpHero.GetComponent<HeroController>();
            }
            else
            {
                GameObject pvpHero = Instantiate(Resources.Load("Heroes/HeroPvp" + (selectedHero + 1))) as GameObject;
                pvpHero.GetComponent<HeroController>().healthBar2 = healthBar;
                pvpHero.SetActive(true);
                pvpHero.tag = "heropvp2";
                HeroController.pvpinstance = pvpHero.GetComponent<HeroController>();
            }



            if (selectedHero == 0)
            {

                currentHero = Instantiate(Resources.Load("Heroes/Hero")) as GameObject;
                currentHero.GetComponent<HeroController>().healthBar2 = healthBar;
                HeroController.instance = currentHero.GetComponent<HeroController>();

            }
            else
            {
                currentHero = Instantiate(Resources.Load("Heroes/Hero" + (selectedHero + 1))) as GameObject;
                currentHero.GetComponent<HeroController>().healthBar2 = healthBar;
                HeroController.instance = currentHero.GetComponent<HeroController>();
                PVPState.selectedHero1 = currentHero;

            }
            currentHero.SetActive(true);
            currentHero.tag = "heropvp1";
        }
        else
               if (isPVP && isOnline)
        {
            // Only the master client creates the networked PhotonConnecter, so the room gets a
            // single copy of it.
            if (PhotonNetwork.player.IsMasterClient)
            {
                PhotonNetwork.Instantiate("PhotonConnecter", Vector3.zero, Quaternion.identity, 0);
            }

            GameObject world = Instantiate(Resources.Load("Pvp/Pvp")) as GameObject;
            Spawn[] spawn = world.GetComponentsInChildren<Spawn>();
            for (var i = 0; i < spawn.Length; i++)
            {
                spawn[i].waveLabel = wavesText;
            }
            world.SetActive(true);
            attack.SetActive(false);
            mudBoard.SetActive(false);

            PolyNav2D[] maps = FindObjectsOfType<PolyNav2D>();
            // Online, the order of maps is the reverse of the bot case.
            PolyNav2D.current = maps[1];
            PolyNav2D.Second = maps[0];



            Debug.Log("Others Player Heros is : " + HeroUI.pvpHero);

            int otherHero = HeroUI.pvpHero;

            if (otherHero == 0)
            {

                currentHero = Instantiate(Resources.Load("Heroes/Hero")) as GameObject;
                currentHero.GetComponent<HeroController>().healthBar2 = healthBar;
                HeroController.instance = currentHero.GetComponent<HeroController>();
                PVPState.selectedHero1 = currentHero;
            }
            else
            {
                currentHero = Instantiate(Resources.Load("Heroes/Hero")) as GameObject;
                currentHero.GetComponent<HeroController>().healthBar2 = healthBar;
                HeroController.instance = currentHero.GetComponent<HeroController>();
                PVPState.selectedHero1 = currentHero;
            }
            currentHero.SetActive(true);
            currentHero.tag = "heropvp1";
            // Only the online branch moves the player's hero to layer 8.
            currentHero.layer = 8;

            if (otherHero == 0)
            {
                GameObject pvpHero = Instantiate(Resources.Load("Heroes/HeroPvp")) as GameObject;
                pvpHero.GetComponent<HeroController>().healthBar2 = healthBar;
                PVPState.selectedHero2 = pvpHero;
                pvpHero.SetActive(true);
                pvpHero.tag = "heropvp2";
                HeroController.pvpinstance = pvpHero.GetComponent<HeroController>();
            }
            else
            {
                GameObject pvpHero = Instantiate(Resources.Load("Heroes/HeroPvp")) as GameObject;
                pvpHero.GetComponent<HeroController>().healthBar2 = healthBar;
                PVPState.selectedHero2 = pvpHero;
                pvpHero.SetActive(true);
                pvpHero.tag = "heropvp2";
                HeroController.pvpinstance = pvpHero.GetComponent<HeroController>();
            }

        }
        else
        {
            // Campaign prefabs are named from 1: WorldInput.level 4 loads Levels/level-5.
            GameObject world = Instantiate(Resources.Load("Levels/level-" + (WorldInput.level + 1))) as GameObject;
            Spawn[] spawn = world.GetComponentsInChildren<Spawn>();
            for (var i = 0; i < spawn.Length; i++)
            {
                spawn[i].waveLabel = wavesText;
            }
            world.SetActive(true);

            // Listed level indices get a fixed hero prefab, and index 0 gets none. Any index
            // without a case falls back to the saved SelectedHero choice. For example, index 6
            // always loads Heroes/Hero2, while index 3 uses the player's pick. Unlike the PVP
            // branches, these cases do not set HeroController.instance.
            switch (WorldInput.level)
            {
                case 0: // Level 1
                    break;

                case 1: // Level 2

                    currentHero = Instantiate(Resources.Load("Heroes/Hero")) as GameObject;
                    currentHero.GetComponent<HeroController>().healthBar2 = healthBar;
                    currentHero.SetActive(true);
                    break;
                case 6: // Level 7

                    currentHero = Instantiate(Resources.Load("Heroes/Hero2")) as GameObject;
                    currentHero.GetComponent<HeroController>().healthBar2 = healthBar;
                    currentHero.SetActive(true);
                    break;
                case 7: // Level 8

                    currentHero = Instantiate(Resources.Load("Heroes/Hero3")) as GameObject;
                    currentHero.GetComponent<HeroController>().healthBar2 = healthBar;
                    currentHero.SetActive(true);
                    break;

                case 10:// Level 11

                    currentHero = Instantiate(Resources.Load("Heroes/Hero4")) as GameObject;
                    currentHero.GetComponent<HeroController>().healthBar2 = healthBar;
                    currentHero.SetActive(true);
                    break;

                case 13:// Level 14

                    currentHero = Instantiate(Resources.Load("Heroes/Hero5")) as GameObject;
                    currentHero.GetComponent<HeroController>().healthBar2 = healthBar;
                    currentHero.SetActive(true);
                    break;

                case 15:// Level 16

                    currentHero = Instantiate(Resources.Load("Heroes/Hero6")) as GameObject;
                    currentHero.GetComponent<HeroController>().healthBar2 = healthBar;
                    currentHero.SetActive(true);
                    break;
                case 16:// Level 17

                    currentHero = Instantiate(Resources.Load("Heroes/Hero7")) as GameObject;
                    currentHero.GetComponent<HeroController>().healthBar2 = healthBar;
                    currentHero.SetActive(true);
                    break;

                case 17:// Level 18

                    currentHero = Instantiate(Resources.Load("Heroes/Hero8")) as GameObject;
                    currentHero.GetComponent<HeroController>().healthBar2 = healthBar;
                    currentHero.SetActive(true);
                    break;

                case 18:// Level 19

                    currentHero = Instantiate(Resources.Load("Heroes/Hero9")) as GameObject;
                    currentHero.GetComponent<HeroController>().healthBar2 = healthBar;
                    currentHero.SetActive(true);
                    break;
                case 19:// Level 20

                    currentHero = Instantiate(Resources.Load("Heroes/Hero8")) as GameObject;
                    currentHero.GetComponent<HeroController>().healthBar2 = healthBar;
                    currentHero.SetActive(true);
                    break;




                default:
                    int selectedHero = PlayerPrefs.GetInt("SelectedHero", 0);
                    if (selectedHero == 0)
                    {

                        currentHero = Instantiate(Resources.Load("Heroes/Hero")) as GameObject;
                        currentHero.GetComponent<HeroController>().healthBar2 = healthBar;
                    }
                    else
                    {
                        currentHero = Instantiate(Resources.Load("Heroes/Hero" + (selectedHero + 1))) as GameObject;
                        currentHero.GetComponent<HeroController>().healthBar2 = healthBar;
                    }
                    currentHero.SetActive(true);
                    break;

            }
        }

        // The tutorials are started by coroutine name, so the strings must match the method names
        // below.
        if (WorldInput.level == 0)
        {
            StartCoroutine("Tutorial");
        }
        else if (WorldInput.level == 1)
        {
            StartCoroutine("TutorialLevel2");
        }
    }

    void Update()
    {

        // Lives are shown clamped at 0 even when the value drops below it.
        goldText.text = "" + gold;
		if (lives >= 0)
			livesText.text = "" + lives;
		else
			livesText.text = "0";

        // This runs every frame while lives are zero or less. The lose message goes out only on
        // the first such frame, while timeScale is still exactly 1. Time then drops by 0.01 per
        // frame, so scene 0 loads roughly 100 frames after the loss.
        if (lives <= 0)
		{
			if (isPVP && isOnline && Time.timeScale == 1) {
				PVPState.instance.SendLoseToOpponent ();
			}
            isLose = true;
			Time.timeScale = Mathf.Max(Time.timeScale - 0.01f, 0);
			if (Time.timeScale <= 0) {
				Resources.UnloadUnusedAssets ();
				// Time scale is still 0 after this load until something sets it again, as Awake
				// does.
				Application.LoadLevel (0);
			}
        }
    }

    /// <summary>
    /// Leaves for scene 0 at once, freeing unused assets first and without slowing time.
    /// </summary>
    void Exit()
    {
        Resources.UnloadUnusedAssets();
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Shows the level-1 tutorial only once. When TutorialLevel1 is still 0, it waits 4 seconds of
    /// scaled time, opens the panel and saves the flag as 1, so later runs skip it.
    /// </summary>
    IEnumerator Tutorial()
    {

        int tut = PlayerPrefs.GetInt("TutorialLevel1", 0);

        if (tut == 0)
        {
            yield return new WaitForSeconds(4f);

            Tutorials.SetActive(true);
            PlayerPrefs.SetInt("TutorialLevel1", 1);
        }
    }

    /// <summary>
    /// Same flow for level 2, using its own TutorialLevel2 key and panel.
    /// </summary>
    IEnumerator TutorialLevel2()
    {

        int tut = PlayerPrefs.GetInt("TutorialLevel2", 0);

        if (tut == 0)
        {
            yield return new WaitForSeconds(4f);

            TutorialsLevel2.SetActive(true);
            PlayerPrefs.SetInt("TutorialLevel2", 1);
        }
    }
}
