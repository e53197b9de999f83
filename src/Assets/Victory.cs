/*
 * Holds the on-screen text that Level's victory coroutine sets to "Victory!".
 */
using UnityEngine;
using TMPro;


public class Victory : MonoBehaviour {

    TextMeshProUGUI myText;

    void Start()
    {
        myText = GetComponent<TextMeshProUGUI>();
    }

    void Update()
    {

    }

    internal void DisplayWin()
    {
        myText.text = "Victory!";
    }
}
