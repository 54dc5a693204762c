/*
 * Using the lockpick sets RoomOne.hasLockpick, plays the pickup sound at its position, then
 * destroys it.
 */
using UnityEngine;

public class Lockpick : InteractableObject
{
    public AudioClip pickupSound;

    public override string HoverText()
    {
        return "Pick up lockpick";
    }

    public override void Use()
    {
        RoomOne.Instance.hasLockpick = true;
        AudioSource.PlayClipAtPoint(pickupSound, transform.position);
        Destroy(gameObject);
    }
}
