using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.VisualBasic;

namespace crazyKitchen
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Game
    {
        public static Random random = new Random();     //  Static random so that it can be used in many different classes.


        public static GraphicsDeviceManager Graphics;   //  Graphics Device.

        public static SpriteBatch SpriteBatch;          //  SpriteBatch object for drawing to graphics device.

        public static MusicHandler musicHandler;        //  Background music manager and song effects player.


        //  XBOX360 controller support.
        private GamePadState p1PadState;

        //  Textures for images that need to be loaded.
        private Texture2D playerTexture;
        private Texture2D playerCollisionTexture;
        private Texture2D heartTexture;
        private Texture2D testTexture;              // Test texture, temporary.
        private Texture2D pauseTexture;
        private Texture2D mainMenuTexture;
        private Texture2D gameOverTexture;
        private Texture2D creditsTexture;
        private SpriteFont pauseFont;

        private Texture2D tutorial1Texture;
        private Texture2D tutorial2Texture;
        private Texture2D tutorial3Texture;
        private Texture2D tutorial4Texture;
        private Texture2D tutorial5Texture;

        private Texture2D tutorialKeyboardTexture;

        private Texture2D borderTexture;            // Texture for drawing the border around the kitchen.
        private Texture2D foregroundTexture;        // Texture for drawing the foreground portion of the map.
        private Texture2D textTexture;              // Texture for drawing the text on the map.

        private SpriteFont gameOverFont;
        
        //  Player character objects.
        private Player player1;                     //  Player 1 object.
        private Player player2;                     //  Player 2 object.
        private Player player3;                     //  Player 3 object.
        private Player player4;                     //  Player 4 object.
        public static Player[] players;                   //  Player array, for iterating over players.

        // Task master object, controls when tasks are generated and if completed.
        private TaskMaster taskMaster;

        // Current lives remaining, max lives, and time elapsed for scoring.
        static int maxLives = 10;
        public static int livesRemaining = maxLives;
        public static int TotalElapsedTime = 0;

        // The current elapsed time when a random event will be created next.
        static int TimeForEvent = 900;

        // ApplianceZone used as a check for if anyone is on the switch, to sway the map.
        private static ApplianceZone switchZone;

        private static ApplianceZone dangerZone;

        // The current map, swapping between the two.
        public static Texture2D CollisionMap;

        public static Texture2D UnswitchCollisionMap;

        public static Texture2D SwitchCollisionMap;

        // The visual map that is on the display behind the player.
        private Texture2D visualMap;

        public static RenderTarget2D TrackRender = null;

        //  Possible states for the game to enter, allowing separations of logic.
        enum GameState
        {
            mainMenu,   //  Meant to separate logic of the main menu.
            playing,    //  Meant to separate gameplay logic.
            paused,     //  Meant to separate the logic of the game when paused.
            gameOver,   //  Game over screen, awaiting an input to restart.
            tutorial1,
            tutorial2,
            tutorial3,
            tutorial4,
            tutorial5,
            tutorialKeyboard
        };

        int windowWidth = 1280;
        int windowHeight = 800;

        GameState gameState = GameState.mainMenu;

        KeyboardState keyboardState;
        KeyboardState prevKeyboardState;

        public static bool KeyboardEnabled = false;

        bool switchPressedPrevious = false;

        List<Tuple<string, int>> highscores = new List<Tuple<string, int>>();
        string fileLocation = "scores.adm";

        public Game1()
            : base()
        {
            Graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            Graphics.PreferredBackBufferWidth = windowWidth;
            Graphics.PreferredBackBufferHeight = windowHeight;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            IsMouseVisible = true;
            Window.Title = "Relaxing Mansion Butlers";
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            SpriteBatch = new SpriteBatch(GraphicsDevice);

            //  Load textures.
            playerTexture = Content.Load<Texture2D>("Graphics\\player");
            playerCollisionTexture = Content.Load<Texture2D>("Graphics\\playerCollisionBox");

            UnswitchCollisionMap = Content.Load<Texture2D>(@"Graphics\Map\unswitchCollisionMap");
            SwitchCollisionMap = Content.Load<Texture2D>(@"Graphics\Map\switchCollisionMap");
            CollisionMap = UnswitchCollisionMap;

            visualMap = Content.Load<Texture2D>(@"Graphics\Map\visualMap");
            tutorial1Texture = Content.Load<Texture2D>(@"Graphics\Menus\tutorial1");
            tutorial2Texture = Content.Load<Texture2D>(@"Graphics\Menus\tutorial2");
            tutorial3Texture = Content.Load<Texture2D>(@"Graphics\Menus\tutorial3");
            tutorial4Texture = Content.Load<Texture2D>(@"Graphics\Menus\tutorial4");
            tutorial5Texture = Content.Load<Texture2D>(@"Graphics\Menus\tutorial5");
            tutorialKeyboardTexture = Content.Load<Texture2D>(@"Graphics\Menus\tutorialKeyboard");

            mainMenuTexture = Content.Load<Texture2D>(@"Graphics\Menus\title");
            pauseTexture = Content.Load<Texture2D>("Graphics\\Menus\\pause");
            gameOverTexture = Content.Load<Texture2D>("Graphics\\Menus\\gameOver");
            gameOverFont = Content.Load<SpriteFont>("Graphics\\gameOverFont");
            creditsTexture = Content.Load<Texture2D>(@"Graphics\Menus\credits");

            pauseFont = Content.Load<SpriteFont>("Graphics\\eventFont");
            borderTexture = Content.Load<Texture2D>("Graphics\\Map\\border");
            foregroundTexture = Content.Load<Texture2D>("Graphics\\Map\\foregroundMap");
            textTexture = Content.Load<Texture2D>("Graphics\\Map\\textTexture");
            
            heartTexture = Content.Load<Texture2D>(@"Graphics\UI\heart");
            testTexture = Content.Load<Texture2D>(@"Graphics\UI\test_texture");

            //  Instantiate players.
            player1 = new Player(PlayerIndex.One, new Vector2(625, 325), playerTexture, Color.CornflowerBlue);
            player2 = new Player(PlayerIndex.Two, new Vector2(673, 325), playerTexture, Color.Yellow);
            player3 = new Player(PlayerIndex.Three, new Vector2(625, 373), playerTexture, Color.OrangeRed);
            player4 = new Player(PlayerIndex.Four, new Vector2(673, 373), playerTexture, Color.Magenta);
            players = new Player[4] { player1, player2, player3, player4 };

            //  Load content for players.
            Player.LoadContent(Content);

            // Instantiate taskMaster object. Allows for use of the 'zones' dictionary
            // for collision checking.
            taskMaster = new TaskMaster(players);
            taskMaster.LoadContent(Content);

            switchZone = new ApplianceZone(new Rectangle(100, 254, 30, 60), "switch");

            dangerZone = new ApplianceZone(new Rectangle(497, 350, 32, 64), "danger");

            //  Load Content for Zone, showing debug info.
            Zone.LoadContentDebug(Content);

            ReadHighScores();

            TrackRender = new RenderTarget2D(Game1.Graphics.GraphicsDevice, 42, 42);

            musicHandler = new MusicHandler(Content);
            musicHandler.BeginTitleMusic();

            RandomEvents.LoadContent(Content);
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            //  Switch to separate gameplay logic from other game states.
            switch (gameState)
            {

                //  Update logic for the game context.
                case GameState.playing:
                    // Shift the old state first so the Escape check below sees only the frame the
                    // key goes down.
                    prevKeyboardState = keyboardState;
                    keyboardState = Keyboard.GetState();

                    //  Update Methods.
                    taskMaster.Update(gameTime);

                    foreach (Player player in players)
                    {
                        player.Update(gameTime);

                        // Both pad states come from player.Update, so Start pauses only on the
                        // press, not while held.
                        if (player.PadState.IsButtonDown(Buttons.Start) && player.PrevPadState.IsButtonUp(Buttons.Start))
                        {
                            gameState = GameState.paused;
                        }

                    }
                    if (KeyboardEnabled)
                    {
                        if (keyboardState.IsKeyDown(Keys.Escape) && prevKeyboardState.IsKeyUp(Keys.Escape))
                        {
                            gameState = GameState.paused;
                        }
                    }

                    // 3000 - TotalElapsedTime / 6 drops below 2400 once more than 3600 ticks have
                    // passed, so intensity 2 starts one minute in at 60 ticks a second; the <
                    // checks mean each level is set once and never lowered.
                    if (musicHandler.gameMusicIntensity < 2 && 3000 - TotalElapsedTime / 6 < 2400)
                        musicHandler.SetGameMusicIntensity(2);
                    // Below 1800 means past 7200 ticks, two minutes at 60 ticks a second, for
                    // intensity 3.
                    if (musicHandler.gameMusicIntensity < 3 && 3000 - TotalElapsedTime / 6 < 1800)
                        musicHandler.SetGameMusicIntensity(3);

                    // The map stays switched while anyone stands on the switch; when they step
                    // off, it only reverts if nobody is in the danger zone, so a player there is
                    // not swapped into a wall.
                    if (SwitchPressed())
                    {
                        CollisionMap = SwitchCollisionMap;
                        // switchPressedPrevious is set at the end of the frame, so the sound plays
                        // only on the frame the switch first becomes pressed, not every frame it
                        // is held.
                        if (!switchPressedPrevious)
                            musicHandler.PlaySoundEffect(1);
                    }
                    else if (!DangerZoneOccupied())
                    {
                        CollisionMap = UnswitchCollisionMap;
                    }

                    if (livesRemaining <= 0)
                    {
                        musicHandler.PlayGameOver();
                        musicHandler.BeginGameOverMusic();
                        gameState = GameState.gameOver;
                        
                        // High-score check
                        ReadHighScores();
                        // Sorted ascending by score then reversed, so the list runs from highest
                        // to lowest before the new score is placed; reversing first as well keeps
                        // entries with equal scores in file order, so a placeholder is dropped
                        // before a name.
                        highscores.Reverse();
                        highscores = highscores.OrderBy(item => item.Item2).ToList();
                        highscores.Reverse();

                        // Placeholder rows fill a short table first, so the first score on an
                        // empty file also has a place to land.
                        while (highscores.Count < 10)
                            highscores.Add(new Tuple<string, int>("NEW", 0));

                        // The new score goes in above the first entry it ties or beats and the
                        // last entry is dropped, keeping the count fixed.
                        for(int i = 0; i < highscores.Count; i++)
                        {
                            if (taskMaster.TasksCompleted >= highscores[i].Item2)
                            {
                                // HighScoreName opens a blocking input box, so the game stops
                                // updating until the player answers it.
                                highscores.Insert(i, new Tuple<string,int>(HighScoreName(), taskMaster.TasksCompleted));
                                highscores.RemoveAt(highscores.Count - 1);
                                break;
                            }
                        }
                        // WriteHighScores pads the list to ten entries, so after the first game
                        // over the file always holds at least ten lines.
                        WriteHighScores();
                    }
                    // Increment the total elapsed time
                    TotalElapsedTime++;

                    switchPressedPrevious = SwitchPressed();

                    // Equality check, so the event fires once at exactly this tick;
                    // TotalElapsedTime is incremented above, making 900 the first event at 15
                    // seconds at 60 ticks a second.
                    if (TimeForEvent == TotalElapsedTime)
                    {
                        RandomEvents.GenerateEvent(players.ToList());
                        // The next event comes 1360 to 2339 ticks later, since the upper bound of
                        // Random.Next is exclusive.
                        TimeForEvent += random.Next(1360, 2340);
                    }
                    break;

                //  Update logic for the main menu.
                case GameState.mainMenu:
                    keyboardState = Keyboard.GetState();

                    // Only player one's pad can leave the main menu.
                    player1.UpdateInput(gameTime);

                    if (player1.PadState.IsButtonDown(Buttons.Start) && player1.PrevPadState.IsButtonUp(Buttons.Start))
                    {
                        gameState = GameState.tutorial1;
                    }
                    // Enter is checked without a previous state, so holding it is enough; it also
                    // turns on keyboard control for the rest of the run.
                    if (keyboardState.IsKeyDown(Keys.Enter))
                    {
                        gameState = GameState.tutorialKeyboard;
                        KeyboardEnabled = true;
                    }

                    prevKeyboardState = keyboardState;
                    break;

                //  Update logic for tutorial screens.
                case GameState.tutorial1:
                    player1.UpdateInput(gameTime);

                    // enterPressed reads and stores the keyboard itself, so it must be the only
                    // keyboard read in these tutorial states.
                    if (player1.PadState.IsButtonDown(Buttons.A) && player1.PrevPadState.IsButtonUp(Buttons.A) || (enterPressed()))
                    {
                        gameState = GameState.tutorial2;
                    }
                    break;
                case GameState.tutorial2:
                    player1.UpdateInput(gameTime);

                    if (player1.PadState.IsButtonDown(Buttons.A) && player1.PrevPadState.IsButtonUp(Buttons.A) || (enterPressed()))
                    {
                        gameState = GameState.tutorial3;
                    }
                    break;
                case GameState.tutorial3:
                    player1.UpdateInput(gameTime);

                    if (player1.PadState.IsButtonDown(Buttons.A) && player1.PrevPadState.IsButtonUp(Buttons.A) || (enterPressed()))
                    {
                        gameState = GameState.tutorial4;
                    }
                    break;
                case GameState.tutorial4:
                    player1.UpdateInput(gameTime);

                    if (player1.PadState.IsButtonDown(Buttons.A) && player1.PrevPadState.IsButtonUp(Buttons.A) || (enterPressed()))
                    {
                        gameState = GameState.tutorial5;
                    }
                    break;
                case GameState.tutorial5:
                    player1.UpdateInput(gameTime);

                    if (player1.PadState.IsButtonDown(Buttons.A) && player1.PrevPadState.IsButtonUp(Buttons.A) || (enterPressed()))
                    {
                        gameState = GameState.playing;
                        // The gameplay music begins when leaving the last tutorial screen, and
                        // again when ResetGame starts a new game.
                        musicHandler.BeginGameMusic();
                    }
                    break;

                case GameState.tutorialKeyboard:
                    if (enterPressed())
                    {
                        gameState = GameState.tutorial1;
                    }
                    break;

                //  Update logic for paused screen.
                case GameState.paused:
                    //  Check for pause button to unpause game.
                    foreach (Player player in players)
                    {
                        player.UpdateInput(gameTime);
                        // The keyboard is sampled once per player, so prevKeyboardState and
                        // keyboardState are equal after the first pass; only the first pass can
                        // see Escape go down.
                        prevKeyboardState = keyboardState;
                        keyboardState = Keyboard.GetState();

                        if (player.PadState.IsButtonDown(Buttons.Start) && player.PrevPadState.IsButtonUp(Buttons.Start))
                        {
                            gameState = GameState.playing;
                        }
                        if (KeyboardEnabled)
                        {
                            if (keyboardState.IsKeyDown(Keys.Escape) && prevKeyboardState.IsKeyUp(Keys.Escape))
                            {
                                gameState = GameState.playing;
                            }
                        }
                    }
                    break;

                case GameState.gameOver:

                    prevKeyboardState = keyboardState;
                    keyboardState = Keyboard.GetState();

                    p1PadState = GamePad.GetState(PlayerIndex.One);
                    // Start is checked as held, not as a press, and ResetGame puts the game in
                    // paused, so a Start still held on the next frame resumes play at once.
                    if (p1PadState.IsButtonDown(Buttons.Start))
                    {
                        musicHandler.StopGameMusic();
                        // ResetGame returns to the paused state with fresh players, tasks and
                        // music, rather than to the menu.
                        ResetGame();
                    }
                    if (KeyboardEnabled)
                    {
                        if (keyboardState.IsKeyDown(Keys.Enter) && prevKeyboardState.IsKeyUp(Keys.Enter))
                        {
                            musicHandler.StopGameMusic();
                            ResetGame();
                        }
                    }
                    break;
            }
            
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.DarkOliveGreen);

            SpriteBatch.Begin();


            //  Switch to separate drawing logic from other game states.
            switch (gameState)
            {

                //  Draw logic for playing screen.
                case GameState.playing:
                // The paused screen draws the same scene as play, then a faded overlay is added
                // after the switch.
                case GameState.paused:
                    SpriteBatch.Draw(borderTexture, new Vector2(0, 0), Color.White);
                    // The visual and foreground maps are stretched into the same 1088 by 640 area
                    // at (96, 30), so the foreground draws over players in the same space.
                    SpriteBatch.Draw(visualMap, new Rectangle(96, 30, 1088, 640), Color.White);
                    SpriteBatch.Draw(textTexture, new Vector2(96, 30), Color.White);

                    foreach (Player player in players)
                    {
                        player.Draw(SpriteBatch);
                    }

                    SpriteBatch.Draw(foregroundTexture, new Rectangle(96, 30, 1088, 640), Color.White);
                    //  Draws hearts for remaining lives.
                    DrawHearts();

                    //  Draws east-west division.
                    if(CollisionMap == UnswitchCollisionMap)
                        SpriteBatch.Draw(testTexture, new Rectangle(512, 358, 4, 48), Color.Red);

                    // Items are drawn in a second pass, after the foreground and hearts, so they
                    // stay on top.
                    foreach (Player player in players)
                    {
                        player.DrawItem(SpriteBatch);
                    }

                    taskMaster.DrawZonesDebug(SpriteBatch);

                    taskMaster.Draw(SpriteBatch);

                    RandomEvents.Draw(SpriteBatch, players.ToList());

                    break;

                //  Draw logic for main menu screen.
                case GameState.mainMenu:
                    SpriteBatch.Draw(mainMenuTexture, new Vector2(0, 0), Color.White);
                    break;

                //  Draw logic for game over screen.
                case GameState.gameOver:
                    SpriteBatch.Draw(gameOverTexture, new Vector2(0, 0), Color.White);

                    // TotalElapsedTime counts update ticks; dividing by 60 gives seconds at the
                    // default fixed step, e.g. 5400 ticks shows 90 seconds.
                    string toPrint = String.Format("Total Time: {0} Seconds - Tasks Completed: {1}", TotalElapsedTime / 60, taskMaster.TasksCompleted);

                    // Text is centred on x = 350 by moving it left by half its measured width.
                    SpriteBatch.DrawString(gameOverFont, toPrint, new Vector2(350 - gameOverFont.MeasureString(toPrint).X / 2, 96), Color.White);

                    for (int i = 0; i < highscores.Count; i++)
                    {
                        string scoreLine = String.Format("{0}. {1} - {2} tasks", (i + 1), highscores[i].Item1, highscores[i].Item2);
                        // Each score line is 46 pixels below the one before, starting at y = 175.
                        SpriteBatch.DrawString(gameOverFont, scoreLine, new Vector2(350 - gameOverFont.MeasureString(scoreLine).X/2, 175 + i * 46), Color.White);
                    }
                    break;

                case GameState.tutorial1:
                    SpriteBatch.Draw(tutorial1Texture, new Vector2(0, 0), Color.White);
                    break;
                case GameState.tutorial2:
                    SpriteBatch.Draw(tutorial2Texture, new Vector2(0, 0), Color.White);
                    break;
                case GameState.tutorial3:
                    SpriteBatch.Draw(tutorial3Texture, new Vector2(0, 0), Color.White);
                    break;
                case GameState.tutorial4:
                    SpriteBatch.Draw(tutorial4Texture, new Vector2(0, 0), Color.White);
                    break;
                case GameState.tutorial5:
                    SpriteBatch.Draw(tutorial5Texture, new Vector2(0, 0), Color.White);
                    break;
                case GameState.tutorialKeyboard:
                    SpriteBatch.Draw(tutorialKeyboardTexture, new Vector2(0, 0), Color.White);
                    break;
            }

            if (gameState == GameState.paused)
            {
                // Color.White * 0.5f draws the pause image at half opacity so the scene shows
                // through.
                SpriteBatch.Draw(pauseTexture, new Rectangle(0, 0, windowWidth, windowHeight), Color.White*0.5f);
                SpriteBatch.DrawString(pauseFont, "GAME IS PAUSED",
                    new Vector2(640 - pauseFont.MeasureString("GAME IS PAUSED").X / 2, 250),
                    Color.Black);
            }

            SpriteBatch.End();

            base.Draw(gameTime);
        }

        //  Draws hearts for lives remaining.
        private void DrawHearts()
        {
            // One heart per life, stacked down from (16, 16) by the heart's height; nothing is
            // drawn when lives are zero or below.
            for (int i = 0; i < livesRemaining; i++)
                SpriteBatch.Draw(heartTexture, new Vector2(16, 16 + heartTexture.Height * i), Color.White);
        }

        /// <summary>
        /// True if any player's interaction box overlaps the switch area.
        /// </summary>
        public static bool SwitchPressed()
        {
            return players.Any(player => player.InteractionCollisionBox.Intersects(switchZone.AreaCollisionBox));
        }

        public static bool DangerZoneOccupied()
        {
            return players.Any(player => player.InteractionCollisionBox.Intersects(dangerZone.AreaCollisionBox));
        }


        // Moves all players into new positions.
        public static void MovePlayers(List<Vector2> newPositions)
        {
            for(int i = 0; i < players.Length; i++)
            {
                players[i].Position = newPositions[i];
            }
        }

        // Takes a life away, used in random events.
        public static void LoseALife(int itemNeeded, String applianceNeeded, List<Player> playersNeeded)
        {
            livesRemaining--;
        }
        

        // Helper method to convert player lists to color strings.
        public static String PlayerListToColors(List<Player> players)
        {
            string[] colorNames = new string[players.Count];

            for (int i = 0; i < players.Count; i++)
                colorNames[i] = players[i].ColorToString();
            
            return string.Join(" and ", colorNames);
        }

        //  Check if the Enter Key has a Down/Up state.
        private bool enterPressed()
        {
            // The keyboard is read even when disabled so prevKeyboardState stays current for when
            // it is turned on.
            keyboardState = Keyboard.GetState();

            if (KeyboardEnabled)
            {
                // Only the frame Enter goes down counts, and both branches store the current state
                // as the previous.
                if (keyboardState.IsKeyDown(Keys.Enter) && prevKeyboardState.IsKeyUp(Keys.Enter))
                {
                    prevKeyboardState = keyboardState;
                    return true;
                }
                else
                {
                    prevKeyboardState = keyboardState;
                    return false;
                }
            }
            else
            {
                prevKeyboardState = keyboardState;
                return false;
            }
        }


        /// <summary>
        /// Creates an empty file if none exists, so the reader below always has a file to open.
        /// </summary>
        private void ReadHighScores()
        {
            if (!File.Exists(fileLocation))
            {
                File.Create(fileLocation).Dispose();
            }

            highscores.Clear();

            using (StreamReader sr = new StreamReader(fileLocation))
            {
                while (!sr.EndOfStream)
                {
                    string currentLine = sr.ReadLine();
                    // Each line must be "name,score"; the score follows the last comma, so a name
                    // may hold commas. A line with no comma, or a score that is not an integer,
                    // throws.
                    int comma = currentLine.LastIndexOf(',');
                    highscores.Add(new Tuple<string, int>(currentLine.Substring(0, comma), int.Parse(currentLine.Substring(comma + 1))));
                }
            }
        }

        private void WriteHighScores()
        {
            while (highscores.Count < 10)
            {
                // Placeholder entries keep the table at ten rows so a new score always has a place
                // to land.
                highscores.Add(new Tuple<string, int>("NEW", 0));
            }
            using (StreamWriter sw = new StreamWriter(fileLocation))
            {
                foreach (Tuple<string, int> highscore in highscores)
                    sw.Write(String.Format("{0},{1}" + Environment.NewLine, highscore.Item1, highscore.Item2));
            }
        }

        // Reset the game from game over, leaving it in the paused state.
        private void ResetGame()
        {
            // Players, tasks and music are all rebuilt because the old objects still hold the
            // ended game's state.
            gameState = GameState.paused;
            livesRemaining = maxLives;
            TotalElapsedTime = 0;
            TimeForEvent = 900;
            player1 = new Player(PlayerIndex.One, new Vector2(625, 325), playerTexture, Color.CornflowerBlue);
            player2 = new Player(PlayerIndex.Two, new Vector2(673, 325), playerTexture, Color.Yellow);
            player3 = new Player(PlayerIndex.Three, new Vector2(625, 373), playerTexture, Color.OrangeRed);
            player4 = new Player(PlayerIndex.Four, new Vector2(673, 373), playerTexture, Color.Magenta);
            players = new Player[4] { player1, player2, player3, player4 };
            taskMaster = null;
            // The second argument is passed only here and not from LoadContent, separating a
            // restart from the first run.
            taskMaster = new TaskMaster(players, true);
            taskMaster.LoadContent(Content);
            musicHandler = new MusicHandler(Content);
            musicHandler.BeginGameMusic();
        }

        // Input box to take in player's name.
        private String HighScoreName()
        {
            // Interaction.InputBox returns an empty string when cancelled, which is stored as the
            // name.
            return Interaction.InputBox("Enter name for high score: ", "High Score");
        }
    }
}
