/*
 * Scrolls the renderer's main texture sideways by one offset unit per second.
 */
using UnityEngine;

[System.Serializable]
public class uv_anim : MonoBehaviour
{
	public uv_anim ()
	{
	}

	public void Update ()
	{
		Vector2 p;
		p = GetComponent<Renderer>().material.mainTextureOffset;
		// Scaling by deltaTime keeps scroll speed independent of frame rate.
		p += new Vector2(1,0)*Time.deltaTime;
		GetComponent<Renderer>().material.mainTextureOffset = p;
	}
}
