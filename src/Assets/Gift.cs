/*
 * Main launched object that the player carries on the paddle. While not launched it follows the
 * paddle's x each frame, and a left click launches it with velocity (xPush, yPush). After launch,
 * collisions play a random clip and nudge its velocity. PoorMan accepts it only while IsPoorGift
 * is true. DestroyObject swaps it for the Coin, and Coin.DestroyObject calls ActivateGift to swap
 * back. LoseCollider calls ResetGift to return it to the paddle.
 */
using UnityEngine;

public class Gift : MonoBehaviour {

    [SerializeField] GroundPaddle paddle;
    [SerializeField] float xPush = 2f;
    [SerializeField] float yPush = 15f;
    [SerializeField] float randomFactor = 0.2f;
    [SerializeField] Coin coin;
    [SerializeField] Happy happy;
    [SerializeField] AudioClip[] giftSounds;
    

    bool newGift = false;
    bool isKidPoor = false;
    bool isCoin = false;

    Rigidbody2D myRigidbody2D;
    SpriteRenderer mySpriteRenderer;
    AudioSource myAudioSource;


    Vector2 paddleToGiftVector;

    void Start()
    {
        string name = GetComponent<SpriteRenderer>().sprite.name;
        myAudioSource = GetComponent<AudioSource>();
        myRigidbody2D = GetComponent<Rigidbody2D>();

        
    }

    void Update()
    {
        if (!newGift)
        {
            LockGiftToPaddle();
            // A click is read only while unlaunched, so clicks during flight are ignored.
            LaunchOnMouseClick();
        }
        
    }

    private void LaunchOnMouseClick()
    {
        if (Input.GetMouseButtonDown(0))
        {
            newGift = true;
            myRigidbody2D.velocity = new Vector2(xPush, yPush);
        }
    }

    private void LockGiftToPaddle()
    {
       
        Vector2 paddleToGiftVector = new Vector2(paddle.transform.position.x, 0.575f);
        transform.position = paddleToGiftVector;
    }

    

    void OnCollisionEnter2D(Collision2D collision)
    {
        // The random nudge keeps the path from repeating exactly; with randomFactor 0.2 each axis
        // gains at most 0.2.
        Vector2 velocityTweak = new Vector2(Random.Range(0f, randomFactor), Random.Range(0f, randomFactor));
        if (newGift)
        {
            AudioClip clip = giftSounds[UnityEngine.Random.Range(0, giftSounds.Length)];
            myAudioSource.PlayOneShot(clip);
            myRigidbody2D.velocity += velocityTweak;
        }
        
    }

    public void ResetGift()
    {
        
        newGift = false;
    }

    public bool IsPoorGift()
    {
            return !isCoin; //if the gift isn't a coin
    }

    /// <summary>
    /// Marks this as a coin so IsPoorGift becomes false, shows the Coin, then hides itself.
    /// </summary>
    public void DestroyObject()
    {
        isCoin = true;
        coin.ActivateCoin();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Brings the gift back unmarked and locked to the paddle.
    /// </summary>
    internal void ActivateGift()
    {
        isCoin = false;
        ResetGift();
        gameObject.SetActive(true);
    }
}
