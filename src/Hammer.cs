/*
 * Picking up the hammer sets RoomTwo's hasHammer, which Bed checks, and removes it.
 */
using UnityEngine;

public class Hammer : InteractableObject
{
    public override string HoverText()
    {
        return "Pick up hammer";
    }

    public override void Use()
    {
        RoomTwo.Instance.hasHammer = true;
        Destroy(gameObject);
    }
}
