// Stands in for Unity's UIBehaviour: the base of the UI components, whose messages subclasses override.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		/// <summary>Unity message; the UI components that need it override it.</summary>
		protected virtual void Awake()
		{
		}

		/// <summary>Unity message; the UI components that need it override it.</summary>
		protected virtual void OnEnable()
		{
		}

		/// <summary>Unity message; the UI components that need it override it.</summary>
		protected virtual void OnDisable()
		{
		}

		/// <summary>Unity message; the UI components that need it override it.</summary>
		protected virtual void OnDestroy()
		{
		}

		/// <summary>Unity message sent when the rect transform's size changes.</summary>
		protected virtual void OnRectTransformDimensionsChange()
		{
		}

		/// <summary>True while the component is enabled on an active object.</summary>
		public virtual bool IsActive()
		{
			return isActiveAndEnabled;
		}
	}
}
