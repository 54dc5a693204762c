/*
 * Lazy singleton holding room one's puzzle flags; the private constructor forces use of Instance,
 * and the static state outlives scene loads.
 */
using UnityEngine;

public class RoomOne
{
    public bool readNote = false;
    public bool hasLockpick = false;
    public bool pickedLock = false;
    private static RoomOne _i;

    private RoomOne()
    {
    }

    public static RoomOne Instance
    {
        get
        {
            if (_i == null)
            {
                _i = new RoomOne();
            }
            return _i;
        }
    }
}
