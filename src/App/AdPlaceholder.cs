using UnityEngine;

namespace App
{
    /// <summary>
    /// Declares no members, so instances hold no state or behaviour.
    /// </summary>
    public sealed class AdPlaceholder
    {
    }
}
