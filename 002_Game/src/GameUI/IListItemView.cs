using System;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// A list item showing one data object, which tells its list about single and double clicks.
	/// </summary>
	public interface IListItemView<D> where D : class
	{
		D Data { get; set; }

		Vector2 Size { get; }

		Action<IListItemView<D>> onClick { get; set; }

		Action<IListItemView<D>> onDoubleClick { get; set; }
	}
}
