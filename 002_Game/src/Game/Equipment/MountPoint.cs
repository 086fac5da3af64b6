using UnityEngine;

namespace Game.Equipment
{
	/// <summary>
	/// The transform a slot's equipment hangs on: a mounted root becomes its child at its origin.
	/// </summary>
	public struct MountPoint
	{
		private Transform _transform;
		private Transform _mounted;

		public void Init(Transform mountPointTransform)
		{
			_transform = mountPointTransform;
			_mounted = null;
		}

		public Vector3 mountPosition
		{
			get { return _transform.position; }
		}

		/// <summary>
		/// Takes the previous root off (it keeps its world place) and hangs the new one, if any.
		/// </summary>
		public void Mount(Transform root)
		{
			if (_mounted != null && _mounted != root && _mounted.parent == _transform)
			{
				_mounted.SetParent(null, true);
			}

			_mounted = root;
			if (root != null)
			{
				root.SetParent(_transform, false);
				root.localPosition = Vector3.zero;
				root.localRotation = Quaternion.identity;
			}
		}

		public void Clear()
		{
			Mount(null);
		}
	}
}
