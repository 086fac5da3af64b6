/*
 * A serializable inspector entry pairing a match type with the names of scenes to load additively
 * for it.
 */
using System;
using Game.Match;
using UnityEngine;

namespace Packages.Match.Scripts.AdditionalContentLoadingForBattle
{
    [Serializable]
    public class GameModeAdditionalContent
    {
        [SerializeField]
        private MatchType _type;
        [SerializeField]
        private string[] _additiveScenes;
    
        public MatchType Type
        {
            get { return _type; }
        }
    
        /// <summary>
        /// Returns the serialized array itself, so changing its elements changes this entry.
        /// </summary>
        public string[] AdditiveScenes
        {
            get { return _additiveScenes; }
        }
    }
}
