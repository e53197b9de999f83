/*
 * Tracks how many people are left to satisfy and how many lives remain in the current scene. Each
 * PoorMan and RichMan adds itself in Start through CountPeople and removes itself through
 * PersonHappy. When none are left, a victory message and sound play, and the next build-index
 * scene loads three seconds later. ReduceLife, called from LoseCollider, loads the lose scene once
 * lives reach zero. Update refreshes the lives text and cursor visibility by scene name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class Level : MonoBehaviour {
    
    private int numberOfPeople;
    private int numberOfLives = 3;
    [SerializeField] TextMeshProUGUI livesText;
    [SerializeField] AudioClip winSound;
    [SerializeField] Victory victoryText;
    [SerializeField] AudioClip loseSound;



    AudioSource myAudioSource;
    IEnumerator coroutine;
    bool loseSoundPlayed;


    void Start()
    {
        myAudioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        // In the three play scenes the lives text is rewritten every frame and the cursor is
        // hidden.
        if (SceneManager.GetActiveScene().name == "Level 1" || SceneManager.GetActiveScene().name == "Level 2" || SceneManager.GetActiveScene().name == "Level 3")
        {
            livesText.text = "Lives " + numberOfLives;
            Cursor.visible = false;
        }
        else if (SceneManager.GetActiveScene().name == "Lose Screen")
        {
            // The flag makes the lose sound play once rather than on every frame.
            if (!loseSoundPlayed)
            {
                myAudioSource.PlayOneShot(loseSound);
                loseSoundPlayed = true;
            }
            Cursor.visible = true; 
        }
    }

    public void PersonHappy()
    {
        numberOfPeople--;

        // Using <= also covers a count pushed below zero by extra calls.
        if (numberOfPeople <= 0)
        {
            coroutine = Victory(3);
            StartCoroutine(coroutine);
        } 
    }

    IEnumerator Victory(float waitTime)
    {
        victoryText.DisplayWin();
        myAudioSource.PlayOneShot(winSound);
        yield return new WaitForSeconds(waitTime);
        LoadNextScene();
    }

    public void CountPeople()
    {
        numberOfPeople++;
        

    }

    public void LoadNextScene()
    {
        // Relies on build order: the next scene is the one after the current build index.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void Menu()
    {
        SceneManager.LoadScene(0);
    }

    internal void ReduceLife()
    {
        numberOfLives--;
        // With 3 lives, the third call loads the lose scene.
        if(numberOfLives <= 0)
        {
            SceneManager.LoadScene("Lose Screen");

        }
    }
}
