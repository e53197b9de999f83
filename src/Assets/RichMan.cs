/*
 * Person who wants the Coin. It mirrors PoorMan but checks Coin.IsRichGift. On a match it plays
 * the victory sound, shows its first child and tells the Level, then disables its collider and
 * hands play back to the Gift. Otherwise it shows its second child for one second with the huh
 * sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RichMan : MonoBehaviour {

    [SerializeField] Coin thecoin;
    RichMan parent;
    [SerializeField] Level level;
    [SerializeField] AudioClip victorySound;
    [SerializeField] AudioClip huhSound;

    Collider2D myCollider;
    AudioSource myAudioSource;

    IEnumerator coroutine;


    // Use this for initialization
    void Start () {
        myCollider = GetComponent<Collider2D>();
        myAudioSource = GetComponent<AudioSource>();
        
        // Registration adds one to the count that Level.PersonHappy later reduces.
        level.CountPeople();
	}

    // Update is called once per frame
    void Update()
    {

    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        // The answer depends on the coin's flag, which only ActivateCoin sets, not on which
        // collider arrived.
        if (thecoin.IsRichGift())
        {
            myAudioSource.PlayOneShot(victorySound);
            ActivateHappy();
            level.PersonHappy();

            // The toggle runs while the collider is enabled, so it switches it off after one
            // success.
            myCollider.enabled = !myCollider.enabled;
            thecoin.DestroyObject();
        }
        else
        {
            coroutine = WrongItem(1);
            StartCoroutine(coroutine);
        }

       
    }

    IEnumerator WrongItem(float waitTime)
    {
        // Shown for waitTime seconds, which is one second as called from OnTriggerEnter2D.
        gameObject.transform.GetChild(1).gameObject.SetActive(true);
        myAudioSource.PlayOneShot(huhSound);
        yield return new WaitForSeconds(waitTime);
        gameObject.transform.GetChild(1).gameObject.SetActive(false);
    }

    public void ActivateHappy()
    {
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
    }
}
