/*
 * Loads every song and sound effect once through the ContentManager and hides MediaPlayer and
 * SoundEffect playback behind calls that name the piece to play. Songs go through MediaPlayer, so
 * only one plays at a time and a new Play replaces the old one. Effects play on top of the song.
 * SetGameMusicIntensity records the level it starts in a public field that can be read back.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace crazyKitchen
{
    /// <summary>
    /// Plays the looping music through MediaPlayer and the sound effects.
    /// </summary>
    public class MusicHandler
    {
        private Song titleMusic;
        private Song gameOverMusic;
        // The game music for intensity 1, 2 and 3.
        private List<Song> gameMusic;

        // 0 item picked up, 1 switch pressed, 2 task failed, 3 task completed.
        private List<SoundEffect> soundEffects;
        private SoundEffect gameOverSound;
        /// <summary>
        /// Keyed by the players' exact Color values. InsultPlayer finds a sound only for these four
        /// colours, and any other colour makes the dictionary lookup throw KeyNotFoundException.
        /// </summary>
        private Dictionary<Color, SoundEffect> insults;

        // The level of the game music playing, 0 before it starts.
        public int gameMusicIntensity = 0;

        public MusicHandler(ContentManager Content)
        {
            titleMusic = Content.Load<Song>(@"Audio\titleMusic");
            gameOverMusic = Content.Load<Song>(@"Audio\gameOverMusic");
            gameMusic = new List<Song>
            {
                Content.Load<Song>(@"Audio\gameMusic1"),
                Content.Load<Song>(@"Audio\gameMusic2"),
                Content.Load<Song>(@"Audio\gameMusic3")
            };

            soundEffects = new List<SoundEffect>
            {
                Content.Load<SoundEffect>(@"Audio\itemPickUp"),
                Content.Load<SoundEffect>(@"Audio\switchPressed"),
                Content.Load<SoundEffect>(@"Audio\taskFailed"),
                Content.Load<SoundEffect>(@"Audio\taskCompleted")
            };
            gameOverSound = Content.Load<SoundEffect>(@"Audio\gameOverSound");

            // One insult for each of the four player colours.
            insults = new Dictionary<Color, SoundEffect>
            {
                { Color.CornflowerBlue, Content.Load<SoundEffect>(@"Audio\insultBlue") },
                { Color.Yellow, Content.Load<SoundEffect>(@"Audio\insultYellow") },
                { Color.OrangeRed, Content.Load<SoundEffect>(@"Audio\insultRed") },
                { Color.Magenta, Content.Load<SoundEffect>(@"Audio\insultPurple") }
            };

            // Set once here, so every song started later by Play loops until another Play or Stop
            // replaces it. This covers the title, game and game-over music.
            MediaPlayer.IsRepeating = true;
        }

        public void BeginTitleMusic()
        {
            MediaPlayer.Play(titleMusic);
        }

        public void BeginGameMusic()
        {
            SetGameMusicIntensity(1);
        }

        /// <summary>
        /// Accepts levels 1 to 3 and indexes gameMusic at intensity minus one, so level 2 plays
        /// gameMusic[1]. A value of 0 or 4 is out of range and the list indexer throws. The field
        /// is written before Play is called.
        /// </summary>
        public void SetGameMusicIntensity(int intensity)
        {
            gameMusicIntensity = intensity;
            MediaPlayer.Play(gameMusic[intensity - 1]);
        }

        public void BeginGameOverMusic()
        {
            MediaPlayer.Play(gameOverMusic);
        }

        public void StopGameMusic()
        {
            // Stops whatever MediaPlayer is playing, not only game music. gameMusicIntensity keeps
            // its last value.
            MediaPlayer.Stop();
        }

        /// <summary>
        /// Each call starts its own fire-and-forget instance, so effects can overlap each other and
        /// the song. An index outside 0 to 3 throws.
        /// </summary>
        public void PlaySoundEffect(int index)
        {
            soundEffects[index].Play();
        }

        public void PlayGameOver()
        {
            // A one-shot effect, apart from BeginGameOverMusic, which swaps the looping song.
            gameOverSound.Play();
        }

        public void InsultPlayer(Color color)
        {
            insults[color].Play();
        }
    }
}
