/*
 * Unity component that keeps an array of objects assigned in the inspector.
 */
using UnityEngine; 

namespace Game
{
    public class ObjectHolder : MonoBehaviour
    {
        [SerializeField]
        private Object[] _objects;
    }
}
