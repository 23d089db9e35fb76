using UnityEngine;

/// <summary>
/// The event timers kept across screens; timeLoria is the time left before the Loria war.
/// </summary>
public class EnergyCount : MonoBehaviour
{
    public static EnergyCount Instance;
    public float timeLoria;

    private void Awake()
    {
        Instance = this;
    }
}
