/*
 * Plays the death sound through GameSoundController on every frame while enabled.
 */
using UnityEngine;

public class PlayDeath : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        GameSoundController.instance.PlayDeath();
    }
}
