// Stand-ins for the engine's sound: AudioSource (no device here: a sound played is printed with
// the frame's changes), AudioClip, and AssetBundle, whose art is missing, so a bundle hands out
// blank clips named as asked.
namespace UnityEngine
{
    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Stop()
        {
        }

        public void PlayOneShot(AudioClip clip)
        {
            Engine.Changed(gameObject, "sound", "sound " + Engine.Quote(clip.name));
        }
    }

    public class AudioClip : Object
    {
    }

    public class AssetBundle : Object
    {
        public static AssetBundle CreateFromFile(string path)
        {
            return new AssetBundle { name = path };
        }

        public Object Load(string name)
        {
            return new AudioClip { name = name };
        }
    }
}
