/*
 * Readable note that marks the RoomOne note as read and shows a five-second popup.
 */
using Assets;
using UnityEngine;

public class Note : InteractableObject {

    public override string HoverText() {
        return "Read note";
    }

    public override void Use() {
        RoomOne.Instance.readNote=true;
        PopupManager.Instance.show("This is real. But what is real?", 5);
    }
}
