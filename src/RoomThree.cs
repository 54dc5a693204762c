/*
 * Lazily created holder for room three's progress flags, plus a check over the room's three dial
 * locks.
 */
using Assets;
using UnityEngine;

public class RoomThree {
    // Room Three Items
    public bool hasKey = false;
    public bool hasScrewdriver = false;

    // Singleton instance
    private static RoomThree _i;
    private RoomThree() { }
    public static RoomThree Instance {
        get {
            if (_i == null) {
                _i = new RoomThree();
            }

            return _i;
        }
    }

    // Check if all three dial locks have the correct codes
    public bool correctCodes() {
      // The locks are found by scene object name, so LockOne, LockTwo and LockThree must all exist
      // in the loaded scene.
      DialLock dialLock = GameObject.Find("LockOne").GetComponent<DialLock>();
      DialLock dialLock2 = GameObject.Find("LockTwo").GetComponent<DialLock>();
      DialLock dialLock3 = GameObject.Find("LockThree").GetComponent<DialLock>();
      return dialLock.isCorrect() && dialLock2.isCorrect() && dialLock3.isCorrect();
    }
}
