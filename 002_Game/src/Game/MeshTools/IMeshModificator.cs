/*
 * Is told when a LOD's mesh is replaced, along with the index, vertex and bone offsets in the new
 * mesh, and raises mesh modification events.
 */
using System;
using UnityEngine;

namespace Game.MeshTools
{
    public interface IMeshModificator
    {
        void MeshReplaced(int lod, Mesh oldMesh, Mesh newMesh, int indexOffsetInNewMesh, int vertexOffsetInNewMesh, int boneOffsetInNewMesh);

        event Action<MeshModificationInfo> MeshModifiedEvent;
    }
}
