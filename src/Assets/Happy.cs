/*
 * Switches its own game object on each frame while activeObject is set.
 */
using UnityEngine;

public class Happy : MonoBehaviour {

    public bool activeObject;

    void Update()
    {
        if (activeObject)
        {
            gameObject.SetActive(true);
        }
    }
}
