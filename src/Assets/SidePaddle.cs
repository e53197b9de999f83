/*
 * Moves the paddle up and down with the mouse and keeps its x unchanged. The mouse y is scaled to
 * 13.1 units and clamped to 1–10.
 */
using UnityEngine;

public class SidePaddle : MonoBehaviour {

    //config params
    [SerializeField] float screenHeightInUnits = 13.1f;

    [SerializeField] float minY = 1f;
    [SerializeField] float maxY = 10f;



    void Update()
    {
       float mousePosInUnits = Input.mousePosition.y / Screen.height * screenHeightInUnits;
       

        Vector2 paddlePos = new Vector2(gameObject.transform.position.x, transform.position.y);
        // For example, the mouse at the top of the screen gives 13.1, which is clamped to 10.
        paddlePos.y = Mathf.Clamp(mousePosInUnits, minY, maxY);
        transform.position = paddlePos;

    }
}
