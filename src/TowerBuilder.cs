/*
 * Builds a tower on the currently selected flag when this button is clicked and the player has
 * enough gold. Online PvP towers are created through PhotonNetwork with a random string id, which
 * PVPState uses to find them; otherwise the prefab is instantiated locally.
 */
using UnityEngine;

public class TowerBuilder : MonoBehaviour
{
    public int id;
    public int unlock;
    public int cost;
    public TextMesh text;
    public GameObject towerPrefab;
    public GameObject CoinsError;

    private bool touch;

    void Awake()
    {
        text.text = cost + string.Empty;
        // For example, unlock 5 with WorldInput.level 3 shrinks the button to zero scale.
        if (unlock > WorldInput.level)
            transform.localScale = Vector3.zero;
    }

    void OnMouseDown()
    {
        Debug.Log("q222222");
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            // On mobile this reads the first touch, so a touch must be active when the click
            // fires.
            touch = UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
        }
        else
        {
            touch = UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject();
        }

        // Clicks that land on a UI element are ignored.
        if (touch)
        {
            Debug.Log("TouchinG SomethinG Beforee Enemy Touch"); return;
        }

        if (cost <= WorldController.gold)
        {
            GameSoundController.instance.PlayButton();
            WorldController.gold -= cost;

            Tower tower;

            Vector3 towerPos = FlagClick.currentFlag.transform.position + Vector3.up / 2f;
            towerPos.x = towerPos.x + 6.656f;


            if (WorldController.isPVP == true && WorldController.isOnline == true)
            {
                // Random.Range(0,100) returns 0 to 99, so draws of 7, 42, 0 and 99 give the id
                // Tower742099.
                tower = PhotonNetwork.Instantiate(towerPrefab.name, towerPos, Quaternion.identity, 0, new object[] { "Tower" + 
                            UnityEngine.Random.Range(0,100) + UnityEngine.Random.Range(0,100) + UnityEngine.Random.Range(0,100) + UnityEngine.Random.Range(0,100) }).GetComponent<Tower>();

                Debug.Log(tower.GetComponent<PhotonView>().instantiationData[0]);
            }
            else
            {
                tower = Instantiate(towerPrefab).GetComponent<Tower>();
            }

            tower.flag = FlagClick.currentFlag;
            tower.flag.SetActive(false);
            tower.gameObject.layer = 0;

            // This sets the final position on both paths and replaces the offset position passed
            // to PhotonNetwork.Instantiate.
            tower.transform.position = tower.flag.transform.position + Vector3.up / 2f;
            // This is integer division, so a cost of 75 adds 37.
            tower.GetComponent<Attack>().spended += cost / 2;

            GameObject.Find("TowerBuilder(Clone)").GetComponent<TweenScale>().ResetToBeginning();
        }
        else
        {
            // Turning the object off first makes it enable again even when it is already shown.
            CoinsError.active = false;
            CoinsError.active = true;

            Debug.Log("Not Enough Coins");
        }
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.Space))
        {
            // A screenshot is taken on every frame the key is held, each with a new random file
            // name.
            Application.CaptureScreenshot("capture" + Random.value + ".png");
            Debug.Log("Screenshot taken !");
        }
    }

}
