/*
 * Any collider entering this trigger costs a life and returns both the Gift and the Coin to the
 * paddle.
 */
using UnityEngine;

public class LoseCollider : MonoBehaviour {

    [SerializeField] Gift gift;
    [SerializeField] Coin coin;
    [SerializeField] Level level;
    

    void OnTriggerEnter2D(Collider2D collision)
    {
        level.ReduceLife();

        gift.ResetGift();
        coin.ResetGift();
    }

}
