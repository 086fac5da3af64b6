using PS.Reflection;
using UnityEngine;
using ZENRIVAN.Logs;

public class ContextInitScript : MonoBehaviour
{
	// Use this for initialization
	private void Start()
	{

	}

	// Update is called once per frame
	private void Update()
	{

	}
}
