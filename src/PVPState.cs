/*
 * Sends tower upgrades, tower deletions, hero moves and a loss notice to the other players as
 * Photon RPCs, and applies the same messages when they arrive. Towers are matched by the string in
 * their PhotonView's instantiationData[0]. A received loss or a disconnecting opponent sets isWin,
 * and Update then slows time to zero and reloads scene 0.
 */
using UnityEngine;

public class PVPState : Photon.PunBehaviour 
{
    public static PVPState instance;
	private bool isWin = false;
    public static GameObject selectedObj;
    public static GameObject selectedHero1;
    public static GameObject selectedHero2;
    
    void Awake()
    {
        PVPState.instance = this;
    }

	public void DeleteTest(int towerId)
    {
        selectedObj.GetComponent<PhotonView>().RPC("DeleteTest2", PhotonTargets.Others, selectedObj.transform.position);
    }
	
	public void SendMoveToOpponent(Vector3 position)
	{    
        // selectedHero1 must be set before this is called, or the log line throws.
        Debug.Log("Selected Hero Name " + selectedHero1.name);
        photonView.RPC("UpdateHeroMove", PhotonTargets.Others, position);
	}

    public void SendUpgradeToOpponent(string towerName)
    {
        photonView.RPC("UpdateTower", PhotonTargets.Others, towerName);
    }

    public void SendDeleteToOpponent(string towerName)
    {
        photonView.RPC("DeleteTower", PhotonTargets.Others, towerName);
    }

    public void SendLoseToOpponent()
    {
        photonView.RPC("UpdateNewPlayer", PhotonTargets.Others, true);
    }
	
	public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
	{
        // The remaining player counts as the winner only while it still has lives.
        if (WorldController.lives > 0)
            isWin = true;
		PhotonNetwork.Disconnect();
	}
	
    [PunRPC]
    private void UpdateTower(string towerName, PhotonMessageInfo info)
    {
        PhotonView[] towers = FindObjectsOfType<PhotonView>();
        foreach (PhotonView tower in towers)
        {
            if (tower.instantiationData != null && towerName == tower.instantiationData[0] + string.Empty)
            {
                Attack t = tower.GetComponent<Attack>(); 
                // The tower needs a next entry in cost and levels. For example, level 0 with
                // cost[1]=100 adds 50 to spended, hides levels[0], shows levels[1] and sets level
                // to 1.
                t.spended += t.cost[t.level + 1] / 2;
                t.levels[t.level].SetActive(false);
                t.level++;
                t.levels[t.level].SetActive(true);
                return;
            }
        }
    }
	
    [PunRPC]
    private void DeleteTower(string towerName, PhotonMessageInfo info)
    {
        PhotonView[] towers = FindObjectsOfType<PhotonView>(); 
        foreach (PhotonView tower in towers)
        {
            if (tower.instantiationData != null && towerName == tower.instantiationData[0] + string.Empty)
            {
                // Destroy removes only the local object, and the loop stops at the first match.
                Destroy(tower.gameObject); 
                return;
            }            
        }
    }
    
	[PunRPC]
	private void UpdateNewPlayer(bool win, PhotonMessageInfo info)
	{
		isWin = win;
		PhotonNetwork.Disconnect();
	}
    
    [PunRPC]
    private void UpdateHeroMove(Vector3 position, PhotonMessageInfo info)
    {  
        // A move sent from the other client's selectedHero1 is replayed here on selectedHero2.
        selectedHero2.GetComponent<ClickToMove>().PVPMove(position);
        Debug.Log("Update Hero Move Called");
    }
        
    [PunRPC]
    private void DeleteTest2(Vector3 position, PhotonMessageInfo info)
    {
        Debug.Log("It Worked");
    }
	
    void Update()
    {
		if (isWin == true)
		{
			// Starting from a time scale of 1, this takes 100 frames to reach 0. Update keeps
			// running at scale 0, so the scene load still happens.
			Time.timeScale = Mathf.Max(Time.timeScale - 0.01f, 0f);
			if(Time.timeScale <= 0f)
			{
				Resources.UnloadUnusedAssets();
				Application.LoadLevel(0);
			}
		}
    }
}
