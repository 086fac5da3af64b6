/*
 * Shows one reward element of the requested type with its amount and description, and hides every
 * other element in the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ComplexReward : MonoBehaviour
{
    private bool _state = false;
    [SerializeField] public List<RewardElement> Rewards = new List<RewardElement>();

    public void Set(RewardElementType reward, long amount, string desc = "")
    {
        // Find returns the first match, so if several elements share a type, only the first is
        // updated and shown.
        var rew = Rewards.Find(r => r.Type == reward);
        rew.Set(amount, desc);
        Rewards.ForEach(r => r.gameObject.SetActive(r == rew));
    }
}
