/*
 * Holds the MD5 hash string sent with a quality settings update request.
 */
namespace Game.LOD
{
    public class QualitySettingsUpdateRequest
    {
        public QualitySettingsUpdateRequest(string md5Hash)
        {
            Md5Hash = md5Hash;
        }

        public string Md5Hash { get; private set; }
    }
}
