using UnityEngine;

/// <summary>
/// The game's music player.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Stops the music and lets its clip go, so the war screen plays only its own sounds.
    /// </summary>
    public void FreeWarSound()
    {
        this.gameObject.audio.Stop();
        this.gameObject.audio.clip = null;
    }
}
