/*
 * Marks a tappable scene object and holds the actor id it offers for selection.
 */
using UnityEngine;

public class ActorSelection : MonoBehaviour
{
    public string actorId;
}
