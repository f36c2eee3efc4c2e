/*
 * From Awake on, the static Instance refers to the instance that woke most recently.
 */
using UnityEngine;

namespace SgLib
{
    public class CoinManager : MonoBehaviour
    {
        public static CoinManager Instance;

        void Awake()
        {
            Instance = this;
        }
    }
}
