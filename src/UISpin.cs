/*
 * A prize wheel that costs 5 crystals per spin. Spin sets a rotation speed and a two-second timer.
 * Update turns the wheel every frame and slows it once the timer passes. When the wheel stops, it
 * pays the prize for the 45-degree sector its z angle falls in.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISpin : MonoBehaviour {
	
	public Transform wheel;
	public GameObject panel;
	public Text reward;
	public Text spinText;
	
	private float timer;
	private float speed;
	
	private bool isSpin = false;
	
	private void OnEnable () {
		reward.text = string.Empty;
		// Each opening starts the wheel at a random angle.
		wheel.Rotate(Vector3.forward * Random.Range(0, 360));
	}
	
	public void Spin () {
		GameSoundController.instance.PlayButton();
		reward.text = string.Empty;
		
		// resources
		if (!isSpin) {
			// Crystals are only charged when no spin is running, so pressing again mid-spin
			// restarts the wheel for free.
			if (UIResources.instance.Crystal < 5) {
				panel.SetActive(true);
				gameObject.SetActive(false);
				return;
			}
			
			// sub
			UIResources.instance.Crystal -= 5;
		}
		
		// spin
		isSpin = true;
		
		// wheel
		speed = 10;
		// Speed is degrees per frame and stays full for 2 s after the press.
		timer = Time.timeSinceLevelLoad + 2;
		spinText.text = "SPIN ";
	}
	
	private void Update () {
		// wheel
		wheel.Rotate(Vector3.forward * speed);
		
		// stop
		if (timer < Time.timeSinceLevelLoad) {
			// Deceleration is 4 per second, so from 10 the wheel needs 2.5 s more to stop. Max
			// holds it at exactly 0 for the win check.
			speed = Mathf.Max(0, speed - Time.deltaTime*4);
		}
		
		// win
		if (speed == 0 && isSpin) {
			// Clearing isSpin first makes the payout happen once, even though speed stays 0 on
			// later frames.
			isSpin = false;
			spinText.text = "SPIN 5";
			
			// 50 energy
			if (wheel.localEulerAngles.z >= 246 && wheel.localEulerAngles.z <= 290.999f) {
				reward.text = "YOU WIN 50 MANA!";
				EnergyController.instance.RestoreEnergy(50);
			}
			
			// 800 coins
			else if (wheel.localEulerAngles.z >= 291 && wheel.localEulerAngles.z <= 335.999f) {
				reward.text = "YOU WIN 800 COINS!";
				UIResources.instance.Gold += 800;
			}
			
			// 200 coins
			else if (wheel.localEulerAngles.z >= 21 && wheel.localEulerAngles.z <= 65.999f) {
				reward.text = "YOU WIN 200 COINS!";
				UIResources.instance.Gold += 200;
			}
			
			// 100 coins
			else if (wheel.localEulerAngles.z >= 66 && wheel.localEulerAngles.z <= 110.999f) {
				reward.text = "YOU WIN 100 COINS!";
				UIResources.instance.Gold += 100;
			}
			
			// 50 coins
			else if (wheel.localEulerAngles.z >= 111 && wheel.localEulerAngles.z <= 155.999f) {
				reward.text = "YOU WIN 50 COINS!";
				UIResources.instance.Gold += 50;
			}
			
			// 25 coins
			else if (wheel.localEulerAngles.z >= 156 && wheel.localEulerAngles.z <= 200.999f) {
				reward.text = "YOU WIN 25 COINS!";
				UIResources.instance.Gold += 25;
			}
			
			// 150 energy
			else if (wheel.localEulerAngles.z >= 201 && wheel.localEulerAngles.z <= 245.999f) {
				reward.text = "YOU WIN 150 MANA!";
				EnergyController.instance.RestoreEnergy(150);
			}
			
			// 400 coins
			else {
				reward.text = "YOU WIN 400 COINS!";
				UIResources.instance.Gold += 400;
			}
		}
	}

	public void Open () {
		// Like the shop window, this does nothing while a tutorial is open.
		MenuAnimationScript.instance.TutClick();
		if (Tutorials.isTutOpen == true) 
		{
			return;
		}

		GameSoundController.instance.PlayButton();
		gameObject.SetActive(true);
	}
	
	public void Close () {
		GameSoundController.instance.PlayButton();
		gameObject.SetActive(false);
	}
}
