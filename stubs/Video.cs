// Stands in for Unity's UnityEngine.Video: nothing renders video here, so no player is ever playing.
namespace UnityEngine.Video
{
    public class VideoPlayer : Component
    {
        public bool isPlaying { get; private set; }
    }
}
