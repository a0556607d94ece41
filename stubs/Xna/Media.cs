// Stand-in for the XNA Framework 3.1 sound, music and video players (Microsoft.Xna.Framework.Audio
// and .Media): everything plays silently, and a video frame is a blank texture.
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Audio
{
    public class SoundEffect
    {
        public void Play()
        {
        }
    }
}

namespace Microsoft.Xna.Framework.Media
{
    public class Song
    {
    }

    public class Video
    {
    }

    public static class MediaPlayer
    {
        public static bool IsRepeating { get; set; }

        public static void Play(Song song)
        {
        }
    }

    public class VideoPlayer
    {
        public void Play(Video video)
        {
        }

        public Texture2D GetTexture()
        {
            return new Texture2D();
        }
    }
}
