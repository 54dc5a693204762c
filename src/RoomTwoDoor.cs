using Assets;
using UnityEngine;

public class RoomTwoDoor : InteractableObject {

    public override string HoverText() {
        if (RoomTwo.Instance.hasOpenedDoor) {
            return string.Empty;
        }
        return RoomTwo.Instance.craftedCrowbar ? "Pry open using crowbar" : string.Empty;
    }

    public override void Use() {
        if (!RoomTwo.Instance.craftedCrowbar || RoomTwo.Instance.hasOpenedDoor) {
            return;
        }
        //Play sound
        GetComponent<AudioSource>().Play();

        //Let physics act on the door so it can be flung
        gameObject.GetComponent<Rigidbody>().isKinematic = false;

        //Push from a point slightly forward and 2 units up (relative to the door)
        //Use an explosion force of 150 with a radius of 5
        Vector3 pushPosition = gameObject.transform.position;
        pushPosition.z += 0.6f;
        pushPosition.y += 2;
        gameObject.GetComponent<Rigidbody>().AddExplosionForce(150, pushPosition, 5f);

        //Prevent from doing this later and destroy this (this is on door)
        RoomTwo.Instance.hasOpenedDoor = true;

        PopupManager.Instance.show("The crowbar breaks", 2);
        Destroy(this);
    }
}
