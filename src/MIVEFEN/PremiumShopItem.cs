/*
 * An empty component whose Start and Update do nothing.
 */
using UnityEngine;

namespace MIVEFEN
{
    public class PremiumShopItem : MonoBehaviour
    {
        void Start()
        {

        }

        void Update()
        {

        }
    }
}
