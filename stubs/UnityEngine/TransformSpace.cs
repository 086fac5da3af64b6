// Stands in for Unity's Transform: local position, rotation and scale and their composition into world space.
namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}

	public partial class Transform
	{
		private Vector3 m_LocalPosition;
		private Quaternion m_LocalRotation = Quaternion.identity;
		private Vector3 m_LocalScale = Vector3.one;

		private class WorldFrame
		{
			public Vector3 Position;
			public Quaternion Rotation;
			public Vector3 Scale;
		}

		/// <summary>World values to keep across a change of parent.</summary>
		private object CaptureWorld()
		{
			return new WorldFrame { Position = position, Rotation = rotation, Scale = lossyScale };
		}

		private void RestoreWorld(object world)
		{
			var frame = (WorldFrame)world;
			position = frame.Position;
			rotation = frame.Rotation;
			var parentScale = _parent == null ? Vector3.one : _parent.lossyScale;
			m_LocalScale = new Vector3(Divide(frame.Scale.x, parentScale.x), Divide(frame.Scale.y, parentScale.y), Divide(frame.Scale.z, parentScale.z));
		}

		private void CopyLocalFrom(Transform other)
		{
			m_LocalPosition = other.m_LocalPosition;
			m_LocalRotation = other.m_LocalRotation;
			m_LocalScale = other.m_LocalScale;
		}

		private static float Divide(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = Quaternion.Normalize(value); }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 position
		{
			get { return _parent == null ? m_LocalPosition : _parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? m_LocalRotation : _parent.rotation * m_LocalRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		/// <summary>The world scale (exact while no rotated parent is scaled unevenly).</summary>
		public Vector3 lossyScale
		{
			get { return _parent == null ? m_LocalScale : Vector3.Scale(_parent.lossyScale, m_LocalScale); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 up
		{
			// This property can only be read here; in Unity up and right can also be set, which
			// turns the transform so that axis points along the given direction.
			get { return rotation * Vector3.up; }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		/// <summary>Turns a point in this transform's space into world space.</summary>
		public Vector3 TransformPoint(Vector3 point)
		{
			var inParent = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, point);
			return _parent == null ? inParent : _parent.TransformPoint(inParent);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			var inParent = _parent == null ? point : _parent.InverseTransformPoint(point);
			return Unscale(Quaternion.Inverse(m_LocalRotation) * (inParent - m_LocalPosition));
		}

		/// <summary>Turns a vector (scale and rotation, no position) from this space into world space.</summary>
		public Vector3 TransformVector(Vector3 vector)
		{
			var inParent = m_LocalRotation * Vector3.Scale(m_LocalScale, vector);
			return _parent == null ? inParent : _parent.TransformVector(inParent);
		}

		public Vector3 InverseTransformVector(Vector3 vector)
		{
			var inParent = _parent == null ? vector : _parent.InverseTransformVector(vector);
			return Unscale(Quaternion.Inverse(m_LocalRotation) * inParent);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		private Vector3 Unscale(Vector3 v)
		{
			return new Vector3(Divide(v.x, m_LocalScale.x), Divide(v.y, m_LocalScale.y), Divide(v.z, m_LocalScale.z));
		}

		public void Translate(Vector3 translation)
		{
			Translate(translation, Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			var turn = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self)
				localRotation = m_LocalRotation * turn;
			else
				rotation = turn * rotation;
		}

		public void Rotate(Vector3 eulers)
		{
			Rotate(eulers, Space.Self);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self);
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			var turn = Quaternion.AngleAxis(angle, relativeTo == Space.Self ? TransformDirection(axis) : axis);
			rotation = turn * rotation;
		}

		public void LookAt(Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation(worldPosition - position);
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}
	}
}
