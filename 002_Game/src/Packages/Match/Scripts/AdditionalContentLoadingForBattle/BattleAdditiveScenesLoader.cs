/*
 * Loads extra scenes additively into a battle scene. In Awake it loads those configured for the
 * scene level of detail from quality settings, or for a default level when there is no quality
 * service. In Start it loads those configured for the match type, at once if a match exists, or
 * otherwise when MatchInitedMessage arrives. Every matching entry is loaded, so several entries
 * for one mode or level all add their scenes.
 */
using Game.Core;
using Game.LOD;
using Game.Mail;
using Game.Match;

using UnityEngine;
using UnityEngine.SceneManagement;

namespace Packages.Match.Scripts.AdditionalContentLoadingForBattle
{
    public class BattleAdditiveScenesLoader : MonoBehaviour, IMailSubscriber<MatchInitedMessage>
    {
        [SerializeField]
        private GameModeAdditionalContent[] _scenesByMode;

        [SerializeField]
        private QualitySpecificContent[] _scenesByQuality;

        /// <summary>
        /// Used only when no quality service is available.
        /// </summary>
        [SerializeField]
        private SceneLevelOfDetails _defaultLevelOfDetails = SceneLevelOfDetails.High;

        private void Awake()
        {
            QualityService qualityService = ApplicationContext.QualityService;
            if (qualityService == null)
            {
                LoadQualitySpecificContent(null);
                return;
            }

            var quality = qualityService.GetQualityProperties<CommonQualityProperties>();
            LoadQualitySpecificContent(quality);
        }

        private void Start()
        {
            var match = global::Game.Match.Match.instance;
            if (match == null)
            {
                // No match yet, so mode-specific loading waits for the match initialisation
                // message.
                MailMessenger.Subscribe<MatchInitedMessage>(this);
                return;
            }

            var matchType = match.matchType;
            LoadMatchTypeSpecificContent(matchType);
        }

        private void OnDisable()
        {
            // Unsubscribing on disable stops further messages from loading scenes into an inactive
            // loader.
            MailMessenger.Unsubscribe<MatchInitedMessage>(this);
        }

        /// <summary>
        /// Each message received while subscribed loads the mode's scenes again.
        /// </summary>
        public void MailReceived(MatchInitedMessage message)
        {
            LoadMatchTypeSpecificContent(message.Type);
        }

        private void LoadMatchTypeSpecificContent(MatchType matchType)
        {
            foreach (var sceneContent in _scenesByMode)
            {
                if (sceneContent.Type != matchType)
                {
                    continue;
                }

                // Entries with no scenes are skipped; the loop still checks the remaining entries.
                if (sceneContent.AdditiveScenes == null || sceneContent.AdditiveScenes.Length == 0)
                {
                    continue;
                }
                
                LoadAdditive(sceneContent.AdditiveScenes);
            }
        }

        private void LoadQualitySpecificContent(CommonQualityProperties quality)
        {
            // With quality data, its SceneLevelOfDetails decides which entries match; otherwise
            // the serialized default does.
            SceneLevelOfDetails currentLevelOfDetails = quality != null ? quality.SceneLevelOfDetails : _defaultLevelOfDetails;
            
            foreach (var sceneContent in _scenesByQuality)
            {
                if (sceneContent.SceneLevelOfDetails != currentLevelOfDetails)
                {
                    continue;
                }

                if (sceneContent.AdditiveScenes == null || sceneContent.AdditiveScenes.Length == 0)
                {
                    continue;
                }
                
                LoadAdditive(sceneContent.AdditiveScenes);
            }
        }

        private void LoadAdditive(string[] additiveScenes)
        {
            if (additiveScenes == null)
            {
                return;
            }

            foreach (var additiveScene in additiveScenes)
            {
                // Scenes are matched by the name or path in the array; LoadScene finishes the
                // additive load during the next frame, not within this call.
                SceneManager.LoadScene(additiveScene, LoadSceneMode.Additive);
            }
        }

        /// <summary>
        /// One inspector entry: the scenes to add for a given match type.
        /// </summary>
        [System.Serializable]
        private class GameModeAdditionalContent
        {
            public MatchType Type;
            public string[] AdditiveScenes;
        }

        /// <summary>
        /// One inspector entry: the scenes to add for a given scene level of detail.
        /// </summary>
        [System.Serializable]
        private class QualitySpecificContent
        {
            public SceneLevelOfDetails SceneLevelOfDetails;
            public string[] AdditiveScenes;
        }
    }
}
