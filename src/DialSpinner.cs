/*
 * Empty marker component; DialLock finds its object to rotate the dial.
 */
using UnityEngine;

public class DialSpinner : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
