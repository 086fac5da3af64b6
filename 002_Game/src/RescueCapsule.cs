using System.Collections;
using Game.Actor;
using UnityEngine;

/// <summary>
/// The pilot's rescue capsule, shot out of a destroyed mech: it rises from the launch point for
/// its flight time, then goes inactive for its cache to reuse. A capsule of the local team's mech
/// shows its winner effect.
/// </summary>
public class RescueCapsule : Game.ObjectCache.CachedObject
{
	[SerializeField]
	private float _speed = 10f;

	[SerializeField]
	private float _flightTime = 3f;

	[SerializeField]
	private GameObject _winnerEffect;

	/// <summary>
	/// The mech it was launched from.
	/// </summary>
	public IActor actor { get; private set; }

	public void Activate(Vector3 position, IActor fromActor, bool isWinner)
	{
		actor = fromActor;
		transform.position = position;
		gameObject.SetActive(true);
		if (_winnerEffect != null)
		{
			_winnerEffect.SetActive(isWinner);
		}
		StopAllCoroutines();
		StartCoroutine(Fly());
	}

	private IEnumerator Fly()
	{
		var endTime = Time.time + _flightTime;
		while (Time.time < endTime)
		{
			transform.position += Vector3.up * (_speed * Time.deltaTime);
			yield return null;
		}
		actor = null;
		gameObject.SetActive(false);
	}
}
