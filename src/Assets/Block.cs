/*
 * Destroys its own game object when something collides with it, but only while it is tagged
 * Breakable.
 */
using UnityEngine;

public class Block : MonoBehaviour {

    private void Start()
    {

    }

    void Update()
    {

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (tag == "Breakable")
        {

            DestroyBlock();

        }


    }


    private void DestroyBlock()
    {
        Destroy(gameObject);
    }
}
