/*
 * Lazily created holder for room two's flags; RoomTwoDoor needs craftedCrowbar to pry the door and
 * sets hasOpenedDoor once.
 */
using Assets;
using UnityEngine;

public class RoomTwo {
    // Room Two Items
    public bool hasHammer = false;
    public bool craftedCrowbar = false;
    public bool hasOpenedDoor = false;

    // Singleton instance
    private static RoomTwo _i;
    private RoomTwo() { }
    public static RoomTwo Instance {
        get {
            if (_i == null) {
                _i = new RoomTwo();
            }

            return _i;
        }
    }
}
