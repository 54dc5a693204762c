/*
 * Drawer that stays locked until the RoomThree key is held, then plays its Open animation.
 */
using Assets;
using UnityEngine;

public class Room3Draw : InteractableObject {

    public override string HoverText() {
        return RoomThree.Instance.hasKey ? "Open Drawer" : "Locked";
    }

    public override void Use() {
        if(RoomThree.Instance.hasKey) {
            GetComponentInChildren<Animator>().SetTrigger("Open");
            // Disabling the child collider keeps the drawer from being triggered again.
            GetComponentInChildren<BoxCollider>().enabled = false;
        }
    }
}
