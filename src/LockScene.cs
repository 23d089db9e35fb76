using UnityEngine;

/// <summary>
/// The lock overlay that the screens show while they wait for the server, and the level loading
/// that remembers the level being left in lastScreen.
/// </summary>
public class LockScene : MonoBehaviour
{
    public static LockScene Instance;
    public static string lastScreen = string.Empty;

    private void Awake()
    {
        Instance = this;
    }

    public void LoadLevel(string name)
    {
        lastScreen = Application.loadedLevelName;
        Application.LoadLevel(name);
    }
}
