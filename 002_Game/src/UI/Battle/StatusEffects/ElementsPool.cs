/*
 * A serializable pool of UI components cloned from a prototype under a parent. Retain reuses a
 * pooled instance or creates a new one, activates it and appends it to the active list. Release
 * and Clear deactivate instances and push them back onto the stack for reuse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UI.Battle.StatusEffects
{
    [Serializable]
    public class ElementsPool<T> where T : Component
    {
        [SerializeField] 
        private T _elementProto;

        [SerializeField]
        private Transform _parent;
        
        private readonly List<T> _elements = new List<T>();
        private readonly Stack<T> _pool = new Stack<T>();
        
        public IEnumerable<T> Elements => _elements;
        
        public T Retain()
        {
            if(_elementProto == null)
            {
                // Without a prototype the pool cannot create anything, so Retain returns null.
                return null;
            }

            T element = _pool.Count > 0 ? _pool.Pop() : UnityEngine.Object.Instantiate(_elementProto, _parent);
            // Placing the element at the index equal to the active count keeps active elements in
            // retain order, ahead of the inactive ones.
            element.transform.SetSiblingIndex(_elements.Count);
            element.gameObject.SetActive(true);
            _elements.Add(element);

            return element;
        }
        
        public bool Release(T element)
        {
            // Returns false for an element this pool does not hold as active, so it is never
            // pushed twice.
            if(!_elements.Remove(element))
            {
                return false;
            }

            element.gameObject.SetActive(false);
            // Moving released elements to the end keeps them behind the active ones.
            element.transform.SetAsLastSibling();
            _pool.Push(element);

            return true;
        }

        public void Clear()
        {
            // Clear does not reorder siblings; Retain sets each element's sibling index again when
            // it is reused.
            for(int i = 0, count = _elements.Count; i < count; i++)
            {
                _pool.Push(_elements[i]);
                _elements[i].gameObject.SetActive(false);
            }
            
            _elements.Clear();
        }
    }
}
