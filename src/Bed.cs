/*
 * Once RoomTwo records the hammer, using the bed sets craftedCrowbar, hands bedRb to physics,
 * plays a sound and destroys this object.
 */
using UnityEngine;

public class Bed : InteractableObject
{

    public Rigidbody bedRb;
    public AudioSource source;

    public override string HoverText()
    {
        return RoomTwo.Instance.hasHammer ? "Craft Crowbar" : string.Empty;
    }

    public override void Use()
    {
        if(RoomTwo.Instance.hasHammer)
        {
            RoomTwo.Instance.craftedCrowbar = true;
            bedRb.isKinematic = false;
            source.Play();
            Destroy(gameObject);
        }
    }
}
