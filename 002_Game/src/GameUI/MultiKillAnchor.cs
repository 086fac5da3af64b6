/*
 * Instantiates the assigned MultiKillView prefab as a child of this object on Start.
 */
using UnityEngine;

namespace GameUI
{
    public class MultiKillAnchor : MonoBehaviour
    {
        [SerializeField] private MultiKillView _multiKillPrefab;

        private void Start()
        {
		    Instantiate(_multiKillPrefab, transform);
        }
    }
}
