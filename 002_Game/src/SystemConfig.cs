/*
 * Base asset for systems: it supplies the serialized id, returns itself as the prefab, and leaves
 * Make to subclasses.
 */
using Game.Resource;
using UnityEngine;

public abstract class SystemConfig : ScriptableObject, IResourceSource
{
    [SerializeField] private string _id = null;

    #region IResourceSource impl

    public string id
    {
        get { return _id; }
    }

    public Object GetPrefabObject()
    {
        return this;
    }

    abstract public IResource Make();

    #endregion
}
