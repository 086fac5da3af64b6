using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// One row of a list, drawn from its BaseListElementData.
	/// </summary>
	public class BaseListElement : MonoBehaviour
	{
		protected virtual void Awake()
		{
		}

		protected virtual void Start()
		{
		}

		/// <summary>
		/// Draws the row from its data; each row type draws its own fields.
		/// </summary>
		public virtual void Replicate(BaseListElementData elementData)
		{
		}

		/// <summary>
		/// Told whether the row is odd, for rows that alternate their look; the base keeps its look.
		/// </summary>
		public virtual void SetTransparency(bool odd)
		{
		}
	}
}
