using UnityEngine;

/// <summary>
/// Loads the sound bundle once and holds it for the screens.
/// </summary>
public class LoadAssetFromAssetBundle : MonoBehaviour
{
    public static LoadAssetFromAssetBundle Instance;
    public AssetBundle bundleSound;

    private void Awake()
    {
        Instance = this;
        this.bundleSound = AssetBundle.CreateFromFile("sound");
    }
}
