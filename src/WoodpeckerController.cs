using UnityEngine;

public class WoodpeckerController : MonoBehaviour
{
    // This method is used for triggering a woodpecker sound
    // by WoodpeckerAnimation clip
    public void PlaySound()
    {
        // Plays whatever clip is set on this object's AudioSource.
        audio.Play();
    }
}
