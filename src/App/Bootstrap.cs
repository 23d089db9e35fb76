/*
 * Holds a static click counter and a static Bootstrap reference. Instance only reads
 * SharedInstance, so it returns null until some caller assigns it.
 */
using UnityEngine;
using App;

namespace App
{
    public sealed class Bootstrap : MonoBehaviour
    {
        public static int ClickCount;
        public static Bootstrap SharedInstance;

        public static Bootstrap Instance
        {
            get
            {
                return SharedInstance;
            }
        }
    }
}
