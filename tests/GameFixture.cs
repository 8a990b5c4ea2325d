using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace crazyKitchen.Tests
{
    /// <summary>
    /// One game for all the tests (MonoGame runs one at a time), stepped a frame at a time under
    /// Xvfb, with keys put into MonoGame's own list of pressed keys. It keeps what the start and
    /// the way through the menus showed.
    /// </summary>
    public class GameFixture : IDisposable
    {
        public Game1 Game = new Game1();
        public string StartState;
        public string StartSong;
        public List<string> MenuStates = new List<string>();
        public string PlaySong;
        private List<Keys> keys;

        public GameFixture()
        {
            // The high-score name is read from standard input: none here.
            Console.SetIn(new StringReader(""));
            Game.IsFixedTimeStep = false;
            Game.RunOneFrame();
            keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            StartState = State;
            StartSong = Song;
            for (int i = 0; i < 7; i++)
            {
                Press(Keys.Enter);
                MenuStates.Add(State);
            }
            PlaySong = Song;
        }

        public string State
        {
            get { return typeof(Game1).GetField("gameState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game).ToString(); }
        }

        internal TaskMaster TaskMaster
        {
            get { return (TaskMaster)typeof(Game1).GetField("taskMaster", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game); }
        }

        public static string Song
        {
            get { return MediaPlayer.Queue.ActiveSong.Name; }
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Game.RunOneFrame();
        }

        // Holds the key down for the frames, then lets it go for one.
        public void Hold(Keys key, int frames)
        {
            keys.Add(key);
            Frames(frames);
            keys.Remove(key);
            Frames(1);
        }

        public void Press(Keys key)
        {
            Hold(key, 1);
        }

        // A fresh game in play: game over, Enter to restart, Escape to leave the pause.
        public void NewGame()
        {
            if (State == "paused")
                Press(Keys.Escape);
            Game1.livesRemaining = 0;
            Frames(1);
            Press(Keys.Enter);
            Press(Keys.Escape);
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }
}
