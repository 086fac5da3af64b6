/*
 * Turns a server response into an update instruction for the quality data sources. Any error code
 * wins over the contents: QualityXmlUnmodified and unknown errors give Skip, and
 * InvalidCdnConfiguration gives DiscardCache. Without an error, non-empty contents give
 * UseNewCache and null or empty contents give Skip. The contents are passed on unchanged; the
 * consumer validates them.
 */
using BattleMechs.Client.Message;

namespace Game.LOD
{
    public class QualitySettingsUpdateInfo
    {
        public QualitySettingsUpdateInfo(UpdateAction code, string contents)
        {
            Code = code;
            Contents = contents;
        }

        /// <summary>
        /// A null errorCode means success; only then is the body considered.
        /// </summary>
        public static QualitySettingsUpdateInfo Create(ResponseError? errorCode, string contents)
        {
            UpdateAction action;

            if (errorCode != null)
            {
                switch (errorCode.Value)
                {
                    case ResponseError.QualityXmlUnmodified:
                        action = UpdateAction.Skip;
                        break;

                    case ResponseError.InvalidCdnConfiguration:
                        action = UpdateAction.DiscardCache;
                        break;

                    default:
                        action = UpdateAction.Skip;
                        break;
                }
            }
            else if (!string.IsNullOrEmpty(contents))
            {
                action = UpdateAction.UseNewCache;
            }
            else
            {
                action = UpdateAction.Skip;
            }

            return new QualitySettingsUpdateInfo(action, contents);
        }

        public UpdateAction Code { get; private set; }

        public string Contents { get; private set; }

        public enum UpdateAction
        {
            Skip,
            DiscardCache,
            UseNewCache,
            /// <summary>
            /// Create never yields ForceCache or ForceEmbedded; these come only from calling the
            /// constructor directly.
            /// </summary>
            ForceCache,
            ForceEmbedded
        }
    }
}
