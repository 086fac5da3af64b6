/*
 * Base for level-up list entries: Init stores the data and calls the subclass's Construct only
 * when isValid() holds, and SetParent attaches the element under a RectTransform.
 */
using UnityEngine;

namespace GameUI
{
    public abstract class AbstractLevelUpListElement : MonoBehaviour
    {
        public abstract void Construct();
        protected LevelUpElementData Data { get; private set; }

        protected void Init( LevelUpElementData data )
        {
            if ( data.isValid() )
            {
                Data = data;
                Construct();
            }
        }

        public void SetParent( RectTransform transform )
        {
            gameObject.transform.SetParent( transform, false );
        }
    }
}
