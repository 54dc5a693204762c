/*
 * Base for clickable objects; subclasses override Use and the hover prompt.
 */
using UnityEngine;

public class InteractableObject : MonoBehaviour {

    public virtual void Use()
    {

    }

    public virtual string HoverText()
    {
        return "Unnamed Object";
    }
}
