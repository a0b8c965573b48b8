// Stand-in for Plugin.SimpleAudioPlayer (not served here): the console screen shows the sound that plays.
using ConsoleScreen;

namespace Plugin.SimpleAudioPlayer
{
    public interface ISimpleAudioPlayer
    {
        bool Load(string fileName);
        void Play();
    }

    public static class CrossSimpleAudioPlayer
    {
        public static ISimpleAudioPlayer Current { get; } = new ScreenAudioPlayer();

        class ScreenAudioPlayer : ISimpleAudioPlayer
        {
            string loaded;

            public bool Load(string fileName)
            {
                loaded = fileName;
                // Always true here, even for a missing file.
                return true;
            }

            public void Play()
            {
                Screen.Show("[sound] " + loaded);
            }
        }
    }
}
