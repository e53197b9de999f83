/*
 * Moves the paddle along the bottom with the mouse. The mouse x is scaled to 18 world units and
 * clamped to 1–17, while y stays at 0.16.
 */
using UnityEngine;

public class GroundPaddle : MonoBehaviour {

    //config params
    [SerializeField] float screenWidthInUnits = 18f;
    
    [SerializeField] float minX = 1f;
    [SerializeField] float maxX = 17f;



    void Update()
    {
        Vector2 paddlePos = new Vector2(transform.position.x, 0.16f);
        paddlePos.x = Mathf.Clamp(GetXPos(), minX, maxX);
        transform.position = paddlePos;

    }

    private float GetXPos()
    {
        // For example, a mouse at half the screen width gives 0.5 × 18 = 9 units.
        return Input.mousePosition.x / Screen.width * screenWidthInUnits;

    }



}
