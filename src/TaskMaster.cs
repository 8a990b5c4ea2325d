/*
 * Runs the four-slot task board of the kitchen game. It keeps four active tasks, tracks how many
 * active tasks each player is assigned to, and replaces a task as soon as it succeeds or fails.
 * Update advances every task, plays a sound, adjusts player loads and the score or lives, and
 * queues tick or cross marks that fade after 60 updates. Draw paints the four coloured panels with
 * instruction and countdown text, the marks, and each task's own visuals. Both zone lists and
 * playerInfo must be filled before any task is generated, and LoadContent must run before Draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace crazyKitchen
{
    class TaskMaster
    {

        /// <summary>
        /// Position in this list is the item id handed to Task, and the second ItemZone argument
        /// repeats that index. Entry 0 is a zero-size rectangle at the origin.
        /// </summary>
        static public List<ItemZone> ItemZones = new List<ItemZone>();

        SpriteFont taskFont;
        /// <summary>
        /// Incremented once per succeeded task in Update; the public setter lets other code change
        /// it.
        /// </summary>
        int tasksCompleted;
        public int TasksCompleted { get { return tasksCompleted; } set { tasksCompleted = value; } }

        public List<Task> CurrentTasks = new List<Task>();
        /// <summary>
        /// Maps each player to the number of current tasks that name them. GenerateNewTask adds one
        /// per chosen player, and Update removes one when that task succeeds or fails, so the
        /// counts stay in step with CurrentTasks.
        /// </summary>
        Dictionary<Player, int> playerInfo = new Dictionary<Player, int>();

        Texture2D taskLeft, taskRight;

        /// <summary>
        /// Each entry holds a mark's screen position in X and Y, and its remaining lifetime in
        /// updates in Z, starting at 60.
        /// </summary>
        List<Vector3> currentTickLocations = new List<Vector3>();
        Texture2D tickTexture;

        /// <summary>
        /// Same X, Y and lifetime layout as the ticks, used for failed tasks.
        /// </summary>
        List<Vector3> currentCrossLocations = new List<Vector3>();
        Texture2D crossTexture;
        /// <summary>
        /// Mark positions for task slots 0 to 3, in the same order as CurrentTasks. Each one is
        /// that slot's left panel origin from Draw, shifted 4 right and 5 down.
        /// </summary>
        Vector2[] possibleTickLocations = new Vector2[4] {
                new Vector2(20 + 4, 696 + 5),
                new Vector2(650 + 4, 696 + 5),
                new Vector2(20 + 4, 746 + 5),
                new Vector2(650 + 4, 746 + 5),
        };

        List<ApplianceZone> ApplianceZones = new List<ApplianceZone>();


        public TaskMaster(Player[] players)
        {
            // Players must be registered before the task loop below, because GenerateNewTask reads
            // playerInfo, ItemZones and ApplianceZones.
            foreach (Player p in players)
                playerInfo.Add(p, 0);

            // ItemZones is static, so a second TaskMaster would otherwise append a second copy.
            ItemZones.Clear();
            ItemZones.Add(new ItemZone(new Rectangle(0, 0, 0, 0), 0));
            ItemZones.Add(new ItemZone(new Rectangle(1089, 33, 95, 87), 1));
            ItemZones.Add(new ItemZone(new Rectangle(452, 33, 110, 90), 2));
            ItemZones.Add(new ItemZone(new Rectangle(608, 574, 156, 92), 3));
            ItemZones.Add(new ItemZone(new Rectangle(700, 34, 105, 66), 4));
            ItemZones.Add(new ItemZone(new Rectangle(866, 416, 62, 62), 5));

            ApplianceZones.Add(new ApplianceZone(new Rectangle(932, 34, 64, 84), "SINK"));
            ApplianceZones.Add(new ApplianceZone(new Rectangle(100, 34, 56, 92), "TOILET"));
            ApplianceZones.Add(new ApplianceZone(new Rectangle(516, 578, 88, 88), "STORAGE"));
            ApplianceZones.Add(new ApplianceZone(new Rectangle(96, 560, 103, 100), "WELL"));
            ApplianceZones.Add(new ApplianceZone(new Rectangle(1024, 445, 64, 69), "MASTER"));
            ApplianceZones.Add(new ApplianceZone(new Rectangle(768, 541, 160, 61), "BATH"));



            // Exactly four tasks are made, since Draw indexes slots 0 to 3 directly.
            for(int index = 0; index < 4; index++)
            {
                CurrentTasks.Add(GenerateNewTask());
            }
        }

        /// <summary>
        /// Builds the same zones, player entries and four starting tasks as the other constructor,
        /// with the zones set up before the players.
        /// </summary>
        public TaskMaster(Player[] players, bool empty)
        {
            ItemZones.Clear();
            ApplianceZones.Clear();

            ItemZones.Add(new ItemZone(new Rectangle(0, 0, 0, 0), 0));
            ItemZones.Add(new ItemZone(new Rectangle(1089, 33, 95, 87), 1));
            ItemZones.Add(new ItemZone(new Rectangle(452, 33, 110, 90), 2));
            ItemZones.Add(new ItemZone(new Rectangle(608, 574, 156, 92), 3));
            ItemZones.Add(new ItemZone(new Rectangle(700, 34, 105, 66), 4));
            ItemZones.Add(new ItemZone(new Rectangle(866, 416, 62, 62), 5));

            ApplianceZones.Add(new ApplianceZone(new Rectangle(932, 34, 64, 84), "SINK"));
            ApplianceZones.Add(new ApplianceZone(new Rectangle(100, 34, 56, 92), "TOILET"));
            ApplianceZones.Add(new ApplianceZone(new Rectangle(516, 578, 88, 88), "STORAGE"));
            ApplianceZones.Add(new ApplianceZone(new Rectangle(96, 560, 103, 100), "WELL"));
            ApplianceZones.Add(new ApplianceZone(new Rectangle(1024, 445, 64, 69), "MASTER"));
            ApplianceZones.Add(new ApplianceZone(new Rectangle(768, 541, 160, 61), "BATH"));

            foreach (Player p in players)
                playerInfo.Add(p, 0);


            for (int index = 0; index < 4; index++)
            {
                CurrentTasks.Add(GenerateNewTask());
            }
        }

        /// <summary>
        /// Loads the font, panel and mark textures plus Task's shared content; Draw depends on all
        /// of them.
        /// </summary>
        public void LoadContent(ContentManager Content)
        {
            taskFont = Content.Load<SpriteFont>("Graphics\\taskFont");
            taskLeft = Content.Load<Texture2D>("Graphics\\UI\\taskLeft");
            taskRight = Content.Load<Texture2D>("Graphics\\UI\\taskRight");

            tickTexture = Content.Load<Texture2D>("Graphics\\UI\\tick");
            crossTexture = Content.Load<Texture2D>("Graphics\\UI\\cross");

            Task.LoadContent(Content);
        }

        public void Update(GameTime gameTime)
        {

            // A finished task is replaced in place at index i, so its slot, panel and mark
            // position stay tied to i.
            for(int i = 0; i < CurrentTasks.Count; i++)
            {
                CurrentTasks[i].Update();

                if(CurrentTasks[i].isSucceeded)
                {
                    Game1.musicHandler.PlaySoundEffect(3);
                    tasksCompleted++;
                    foreach (Player p in CurrentTasks[i].PlayersNeeded)
                    {
                        playerInfo[p]--;
                    }

                    // A Z of 60 is the mark's lifetime in updates. One mark goes on the task's
                    // panel and one goes 40 pixels above each involved player.
                    currentTickLocations.Add(new Vector3(possibleTickLocations[i].X, possibleTickLocations[i].Y, 60));

                    foreach (Player p in CurrentTasks[i].PlayersNeeded)
                        currentTickLocations.Add(new Vector3(p.InteractionCollisionBox.X, p.InteractionCollisionBox.Y - 40, 60));

                    CurrentTasks[i] = GenerateNewTask();

                }
                else if(CurrentTasks[i].isFailed)
                {
                    Game1.musicHandler.PlaySoundEffect(2);
                    foreach (Player p in CurrentTasks[i].PlayersNeeded)
                    {
                        // The insult is skipped only when exactly one life remains.
                        if (Game1.livesRemaining != 1)
                            Game1.musicHandler.InsultPlayer(p.Color);

                        playerInfo[p]--;
                    }

                    // LoseALife receives the failed task's item, appliance name and players.
                    Game1.LoseALife(CurrentTasks[i].ItemNeeded, CurrentTasks[i].ApplianceNeeded.Name, CurrentTasks[i].PlayersNeeded);

                    currentCrossLocations.Add(new Vector3(possibleTickLocations[i].X, possibleTickLocations[i].Y, 60));

                    foreach (Player p in CurrentTasks[i].PlayersNeeded)
                        currentCrossLocations.Add(new Vector3(p.InteractionCollisionBox.X, p.InteractionCollisionBox.Y - 40, 60));

                    CurrentTasks[i] = GenerateNewTask();
                }
            }

            // Iterating backwards lets RemoveAt drop expired marks without skipping the next one.
            // Starting from Z = 60, each mark lasts 60 updates.
            for(int i = currentTickLocations.Count - 1; i >= 0; i--)
            {
                currentTickLocations[i] = new Vector3(currentTickLocations[i].X, currentTickLocations[i].Y, currentTickLocations[i].Z - 1);

                if (currentTickLocations[i].Z <= 0)
                    currentTickLocations.RemoveAt(i);
            }

            for(int i = currentCrossLocations.Count - 1; i >= 0; i--)
            {
                currentCrossLocations[i] = new Vector3(currentCrossLocations[i].X, currentCrossLocations[i].Y, currentCrossLocations[i].Z - 1);

                if (currentCrossLocations[i].Z <= 0)
                    currentCrossLocations.RemoveAt(i);
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {

            // Each slot has a left and a right panel, tinted with the first and second needed
            // player's colour. A one-player task tints both halves with that player's colour. This
            // needs four tasks that each name at least one player, which the constructors and
            // GenerateNewTask provide.
            spriteBatch.Draw(taskLeft, new Vector2(20, 696), CurrentTasks[0].PlayersNeeded[0].Color);
            spriteBatch.Draw(taskRight, new Vector2(325, 696), CurrentTasks[0].PlayersNeeded.Count > 1 ? CurrentTasks[0].PlayersNeeded[1].Color : CurrentTasks[0].PlayersNeeded[0].Color);
            spriteBatch.Draw(taskLeft, new Vector2(650, 696), CurrentTasks[1].PlayersNeeded[0].Color);
            spriteBatch.Draw(taskRight, new Vector2(955, 696), CurrentTasks[1].PlayersNeeded.Count > 1? CurrentTasks[1].PlayersNeeded[1].Color : CurrentTasks[1].PlayersNeeded[0].Color);


            spriteBatch.Draw(taskLeft, new Vector2(20, 746), CurrentTasks[2].PlayersNeeded[0].Color);
            spriteBatch.Draw(taskRight, new Vector2(325, 746), CurrentTasks[2].PlayersNeeded.Count > 1 ? CurrentTasks[2].PlayersNeeded[1].Color : CurrentTasks[2].PlayersNeeded[0].Color);
            spriteBatch.Draw(taskLeft, new Vector2(650, 746), CurrentTasks[3].PlayersNeeded[0].Color);
            spriteBatch.Draw(taskRight, new Vector2(955, 746), CurrentTasks[3].PlayersNeeded.Count > 1 ? CurrentTasks[3].PlayersNeeded[1].Color : CurrentTasks[3].PlayersNeeded[0].Color);


            for (int i = 0; i < CurrentTasks.Count; i++)
            {
                Task task = CurrentTasks[i];
                // Text is centred on the slot's panel seam (x 325 or 955) and shows the
                // instruction plus the remaining time divided by 60. The y value works out to 705
                // for slots 0 and 1 and to 755 for slots 2 and 3; for example, i = 2 gives 725 +
                // 25 + 5.
                if (i % 2 == 0)
                    spriteBatch.DrawString(taskFont, task.TaskInstruction() + " " + ((task.TimeLimit - task.ElapsedTime) / 60), new Vector2(325 - taskFont.MeasureString(task.TaskInstruction() + " " + ((task.TimeLimit - task.ElapsedTime) / 60)).X / 2, 725 + ((i - 1) * 25) + 5), Color.Black);
                else
                    spriteBatch.DrawString(taskFont, task.TaskInstruction() + " " + ((task.TimeLimit - task.ElapsedTime) / 60), new Vector2(955 - taskFont.MeasureString(task.TaskInstruction() + " " + ((task.TimeLimit - task.ElapsedTime) / 60)).X / 2, 725 + ((i - 2) * 25) + 5), Color.Black);
            }

            // Marks are drawn at their stored X and Y; Z only controls how long they stay.
            foreach(Vector3 v in currentTickLocations)
                spriteBatch.Draw(tickTexture, new Vector2(v.X, v.Y), Color.Goldenrod);

            foreach (Vector3 v in currentCrossLocations)
                spriteBatch.Draw(crossTexture, new Vector2(v.X, v.Y), Color.Goldenrod);

            for(int i = 0; i < CurrentTasks.Count; i++)
            {
                // The last argument steps by -20 per slot, giving 40, 20, 0 and -20 for slots 0 to
                // 3.
                CurrentTasks[i].Draw(spriteBatch, ItemZones, 40 + i * -20);
            }
        }

        private Task GenerateNewTask()
        {
            // Item ids come from every ItemZones index, including 0, because Next's upper bound is
            // exclusive.
            int item = Game1.random.Next(0, ItemZones.Count);
            int appliance = Game1.random.Next(0, ApplianceZones.Count);

            List<Player> playerPossiblities = new List<Player>();

            foreach(Player p in playerInfo.Keys)
            {
                // At most two players are chosen, checked in the dictionary's key order. A free
                // player (load 0) passes when Next(0,100) <= 70, a 71 in 100 chance, which drops
                // to <= 35 (36 in 100) once one player is chosen. A player on one task uses 30 and
                // then 15 (31 and 16 in 100). Players on two or more tasks are never picked in
                // this loop.
                if (playerPossiblities.Count < 2)
                {
                    if (playerInfo[p] == 0 && Game1.random.Next(0, 100) <= (70 / (playerPossiblities.Count + 1)))
                        playerPossiblities.Add(p);

                    else if (playerInfo[p] == 1 && Game1.random.Next(0, 100) <= (30 / (playerPossiblities.Count + 1)))
                        playerPossiblities.Add(p);
                }
            }

            // If nobody passed, one of the first four players is taken at random whatever their
            // load, so every task names at least one player.
            if (playerPossiblities.Count == 0)
                playerPossiblities.Add(playerInfo.Keys.ElementAt(Game1.random.Next(0, 4)));

            foreach (Player possiblePlayer in playerPossiblities)
            {
                // Raising each chosen player's load lowers their odds for the next generated task.
                playerInfo[possiblePlayer]++;
            }

            return new Task(item,  ApplianceZones[appliance], playerPossiblities, GenerateTime());
        }

        private int GenerateTime()
        {
            // The base time falls by one for every 6 units of Game1.TotalElapsedTime. It is then
            // scaled by a random 80 to 119 percent, truncated, and floored at 660. Example: 6000
            // gives a base of 2000, and a roll of 90 gives 180000 / 100 = 1800. At 14040 the base
            // is 660, and a roll of 80 gives 528, which is raised to 660.
            int time = 3000 - Game1.TotalElapsedTime / 6;
            time *= Game1.random.Next(80, 120);
            time = (int)(time / 100.0f);
            return time > 660 ? time : 660;
        }

        //========================================== DEBUG
        public Task CreateTestTask()
        {
            // Fixed task with item 1, the first appliance zone (SINK), the first two registered
            // players and a limit of 10000; it needs at least two players.
            return new Task(1, ApplianceZones[0], new List<Player>() { playerInfo.Keys.ElementAt(0), playerInfo.Keys.ElementAt(1) }, 10000);
        }

        /// <summary>
        /// Draws each item zone's debug view first, then each appliance zone's.
        /// </summary>
        public void DrawZonesDebug(SpriteBatch spriteBatch)
        {
            foreach (ItemZone item in ItemZones)
                item.DrawDebug(spriteBatch);

            foreach (ApplianceZone appliance in ApplianceZones)
                appliance.DrawDebug(spriteBatch);
        }

    }
}
