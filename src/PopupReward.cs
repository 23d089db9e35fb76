using UnityEngine;

/// <summary>
/// The shop's pack info popup, shown and hidden by GroupCreatorShop.
/// </summary>
public class PopupReward : MonoBehaviour
{
}
