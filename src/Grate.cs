/*
 * A bolted grate that can be unscrewed a single time once RoomThree records the screwdriver.
 * Unscrewing enables the Mirror's reflection, shifts the grate 0.26 along x, releases it to
 * physics and plays a sound.
 */
using UnityEngine;

public class Grate : InteractableObject
{
    public AudioClip pickupSound;

    private bool used = false;

    public override string HoverText()
    {
        return (RoomThree.Instance.hasScrewdriver && !used) ? "Unscrew bolts" : string.Empty;
    }

    public override void Use()
    {
        if(RoomThree.Instance.hasScrewdriver && !used)
        {
            // Set first so both the prompt and the effect never repeat.
            used = true;
            GameObject.Find("Mirror").GetComponent<MirrorReflection>().enabled = true;
            Vector3 newPos = gameObject.transform.position;
            newPos.x += 0.26f;
            gameObject.transform.position = newPos;
            gameObject.GetComponent<Rigidbody>().isKinematic = false;
            AudioSource.PlayClipAtPoint(pickupSound, transform.position);
        }
    }
}
