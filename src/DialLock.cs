/*
 * A single dial: each use turns the child DialSpinner 36 degrees, a tenth of a turn, and advances
 * code, wrapping from 9 to 0; isCorrect compares it with correctCode.
 */
using UnityEngine;

public class DialLock : InteractableObject
{
    public int correctCode;
    public int code;

    public override string HoverText()
    {
        return string.Empty;
    }

    public override void Use()
    {
        GameObject spinner = GetComponentInChildren<DialSpinner>().gameObject;
        spinner.transform.Rotate(0f, -36f, 0f);
        code = (code < 9) ? code + 1 : 0;
    }

    public bool isCorrect()
    {
        return correctCode == code;
    }
}
