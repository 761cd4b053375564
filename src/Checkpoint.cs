/*
 * Records this object as the player's respawn point when the player's collider enters its trigger.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    public PlayerControl playerControl;
    private void Start()
    {
        playerControl = FindObjectOfType<PlayerControl>();
    }
    private void Update()
    {
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Matched by GameObject name; the checkpoint entered most recently wins.
        if (other.name == "PlayerPosition")
        {
            playerControl.CurrentCheckpoint = this.gameObject;
        }
    }
}
