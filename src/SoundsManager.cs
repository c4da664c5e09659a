/*
 * Plays the click sound from the ButtonClick source assigned in the inspector.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour
{
    public AudioSource ButtonClick;
    
    public void PlayButtonClick()
    {
        ButtonClick.Play();
    }
}
