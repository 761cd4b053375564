/*
 * Sends the player back to its current checkpoint when the object named PlayerPosition enters this
 * trigger.
 */
using UnityEngine;

public class KillPlayer : MonoBehaviour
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
        if (other.name == "PlayerPosition")
        {
            playerControl.ResetPlayer();
        }
    }
}
