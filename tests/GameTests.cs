/*
 * Drives the real game through one shared GameFixture and asserts on Game1's static state, the
 * task list and the scores file. Each test that plays first calls NewGame, so it starts from a
 * restarted game whatever the earlier tests left behind. Positions, items and timers are set
 * directly, frames are run, and then results are read back. Because the game state is shared, a
 * test that changes statics such as Game1.random or the scores file leaves them changed for later
 * tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace crazyKitchen.Tests
{
    /// <summary>
    /// The jobs of the game, played through Game1 as Program starts it, and the rules they rest on.
    /// </summary>
    public class GameTests : IClassFixture<GameFixture>
    {
        /// <summary>
        /// xUnit creates the fixture once for the class and hands this same instance to every test.
        /// </summary>
        private GameFixture game;

        public GameTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>
        /// Read from Game1.players on every use, because a restart creates new Player objects (see
        /// the last test).
        /// </summary>
        private static Player Blue
        {
            get { return Game1.players[0]; }
        }

        private static Player Yellow
        {
            get { return Game1.players[1]; }
        }

        // Start and menus

        [Fact]
        public void StartOpensTheTitleScreenWithTitleMusic()
        {
            Assert.Equal("Relaxing Mansion Butlers", game.Game.Window.Title);
            Assert.Equal(1280, game.Game.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(800, game.Game.GraphicsDevice.PresentationParameters.BackBufferHeight);
            // The title screen is the state right after the first frame, before any key is
            // pressed.
            Assert.Equal("mainMenu", game.StartState);
            Assert.Equal("titleMusic", game.StartSong);
        }

        [Fact]
        public void EnterLeadsThroughTheTutorialsIntoPlayWithGameMusic()
        {
            // These are the states after each of the fixture's seven Enter presses, so it takes
            // six presses to leave the menus.
            Assert.Equal(new[] { "tutorialKeyboard", "tutorial1", "tutorial2", "tutorial3", "tutorial4", "tutorial5", "playing" }, game.MenuStates);
            Assert.True(Game1.KeyboardEnabled);
            Assert.Equal("gameMusic1", game.PlaySong);
        }

        // Moving, the division and the switch

        [Fact]
        public void WasdMovesBlueUntilTheClosedDivisionHoldsItBack()
        {
            game.NewGame();
            Blue.Position = new Vector2(600, 370);
            game.Hold(Keys.A, 30);
            // The closed division stops Blue at 516, short of the 450 that thirty frames of free
            // movement would give.
            Assert.Equal(516, Blue.Position.X);
            game.Hold(Keys.D, 4);
            // Moving 20 pixels over the four held frames shows a speed of 5 pixels per frame once
            // Blue is away from the wall.
            Assert.Equal(536, Blue.Position.X);
        }

        [Fact]
        public void AButlerOnTheSwitchOpensTheDivision()
        {
            game.NewGame();
            Blue.Position = new Vector2(600, 370);
            // Yellow stands on the switch, which swaps in the open collision map, so Blue can pass
            // below 512.
            Yellow.Position = new Vector2(100, 260);
            game.Hold(Keys.A, 30);
            Assert.Same(Game1.SwitchCollisionMap, Game1.CollisionMap);
            Assert.True(Blue.Position.X < 512);
        }

        [Fact]
        public void TheDivisionClosesOnlyWhenTheDangerZoneIsEmpty()
        {
            game.NewGame();
            Yellow.Position = new Vector2(100, 260);
            Blue.Position = new Vector2(500, 370);
            game.Frames(1);
            // The division was opened on the previous frame. Yellow now leaves the switch, but
            // Blue at 500 still holds it open.
            Yellow.Position = new Vector2(300, 300);
            game.Frames(1);
            Assert.Same(Game1.SwitchCollisionMap, Game1.CollisionMap);
            Blue.Position = new Vector2(600, 370);
            game.Frames(1);
            // Only once Blue moves to 600 does the closed map return.
            Assert.Same(Game1.UnswitchCollisionMap, Game1.CollisionMap);
        }

        // Items and tasks

        [Fact]
        public void BlueOnTheFishZonePicksItUpWithEAndDropsItWithQ()
        {
            game.NewGame();
            // Pressing E away from any item zone leaves the hand empty, at item 0.
            game.Press(Keys.E);
            Assert.Equal(0, Blue.ItemHeld);
            Blue.Position = new Vector2(1100, 40);
            // One frame runs after the move, before the key press, so that the press comes with
            // Blue already on the zone.
            game.Frames(1);
            game.Press(Keys.E);
            // Item 1 is FISH in Task's item name table.
            Assert.Equal(1, Blue.ItemHeld);
            game.Press(Keys.Q);
            Assert.Equal(0, Blue.ItemHeld);
        }

        [Fact]
        public void TaskPlayersBringingTheItemToTheApplianceCompleteIt()
        {
            game.NewGame();
            Task task = game.TaskMaster.CurrentTasks[0];
            Assert.Contains(task.ApplianceNeeded.Name, task.TaskInstruction());
            foreach (Player player in task.PlayersNeeded)
            {
                // Each player is placed at the appliance box's top-left corner and handed the
                // needed item.
                player.Position = new Vector2(task.ApplianceNeeded.AreaCollisionBox.X, task.ApplianceNeeded.AreaCollisionBox.Y);
                player.ItemHeld = task.ItemNeeded;
            }
            game.Frames(2);
            Assert.True(task.isSucceeded);
            Assert.NotSame(task, game.TaskMaster.CurrentTasks[0]);
            Assert.True(game.TaskMaster.TasksCompleted >= 1);
            // A completed task costs no life, so the count stays at the 10 a fresh game starts
            // with.
            Assert.Equal(10, Game1.livesRemaining);
        }

        [Fact]
        public void TaskNeedsEveryPlayerOnTheApplianceWithItsItem()
        {
            // The box spans x 940 to 976, inside the sink's range of x 932 to 996.
            Rectangle atSink = new Rectangle(940, 40, 36, 36);
            // Built and updated by hand, with no frames run. The limit of 100 keeps the task from
            // failing during the three updates.
            Task task = new Task(1, new ApplianceZone(new Rectangle(932, 34, 64, 84), "SINK"), new List<Player> { Blue, Yellow }, 100);
            Blue.InteractionCollisionBox = atSink;
            Blue.ItemHeld = 1;
            Yellow.InteractionCollisionBox = atSink;
            // The first check fails because Yellow holds the wrong item. The second fails because
            // Yellow is far from the sink. Only the third check has both players on the sink with
            // the item.
            Yellow.ItemHeld = 2;
            task.Update();
            Assert.False(task.isSucceeded);
            Yellow.ItemHeld = 1;
            Yellow.InteractionCollisionBox = new Rectangle(300, 300, 36, 36);
            task.Update();
            Assert.False(task.isSucceeded);
            Yellow.InteractionCollisionBox = atSink;
            task.Update();
            Assert.True(task.isSucceeded);
        }

        [Fact]
        public void TaskLeftAloneRunsOutAndCostsALife()
        {
            game.NewGame();
            // With a limit of 2, elapsedTime reaches 2 after two frames and the task fails.
            Task task = new Task(1, game.TaskMaster.CurrentTasks[1].ApplianceNeeded, new List<Player> { Blue }, 2);
            game.TaskMaster.CurrentTasks[1] = task;
            game.Frames(2);
            Assert.True(task.isFailed);
            Assert.NotSame(task, game.TaskMaster.CurrentTasks[1]);
            // The failed task costs one life, taking the count from 10 to 9.
            Assert.Equal(9, Game1.livesRemaining);
        }

        // Random events

        [Fact]
        public void AnEventHitsButlersFifteenSecondsIntoPlay()
        {
            game.NewGame();
            // The seed makes the chosen event repeat the same way every run.
            Game1.random = new Random(1);
            List<Vector2> places = Game1.players.Select(player => player.Position).ToList();
            // After one more frame this reaches 900, which is fifteen seconds at 60 frames a
            // second.
            Game1.TotalElapsedTime = 899;
            game.Frames(1);
            bool hit = Game1.players.Any(player => player.FrozenTimer > 0 || player.FireTimer > 0 || player.ConfusedTimer > 0);
            // The move event sets no timer, so a change in positions counts as a hit too.
            Assert.True(hit || !places.SequenceEqual(Game1.players.Select(player => player.Position)));
        }

        [Fact]
        public void ATouchingTeammatesActionKeyFreesFrozenAndBurningButlers()
        {
            game.NewGame();
            // The players stand 25 pixels apart, close enough for the teammate action keys to
            // reach.
            Blue.Position = new Vector2(625, 325);
            Yellow.Position = new Vector2(650, 325);
            game.Frames(1);
            Blue.FrozenTimer = 600;
            game.Hold(Keys.D, 3);
            // While frozen, Blue does not move when D is held.
            Assert.Equal(625, Blue.Position.X);
            // O thaws Blue here, which shows O acting for Yellow. E frees Yellow below, acting for
            // Blue.
            game.Press(Keys.O);
            Assert.True(Blue.FrozenTimer <= 0);

            Yellow.FireTimer = 600;
            game.Press(Keys.E);
            Assert.True(Yellow.FireTimer <= 0);
        }

        // Pause and music

        [Fact]
        public void EscapePausesAndResumes()
        {
            game.NewGame();
            game.Press(Keys.Escape);
            Assert.Equal("paused", game.State);
            int time = Game1.TotalElapsedTime;
            game.Frames(3);
            // While paused, the frame counter does not advance.
            Assert.Equal(time, Game1.TotalElapsedTime);
            game.Press(Keys.Escape);
            Assert.Equal("playing", game.State);
        }

        [Fact]
        public void GameMusicRisesAfterOneAndTwoMinutes()
        {
            game.NewGame();
            // One minute is 3600 frames. After one frame this value is still below it, while 3606
            // passes it.
            Game1.TotalElapsedTime = 3590;
            game.Frames(1);
            Assert.True(Game1.musicHandler.gameMusicIntensity < 2);
            Game1.TotalElapsedTime = 3606;
            game.Frames(1);
            Assert.Equal(2, Game1.musicHandler.gameMusicIntensity);
            Assert.Equal("gameMusic2", GameFixture.Song);
            Game1.TotalElapsedTime = 7206;
            game.Frames(1);
            Assert.Equal("gameMusic3", GameFixture.Song);
        }

        // Game over, high scores and restart

        [Fact]
        public void LosingTheLastLifeAsksForANameAndWritesItAtTheTop()
        {
            game.NewGame();
            // The table is emptied so the new name lands at the top.
            File.WriteAllText("scores.adm", "");
            // The comma and braces in this name check that the name is written and read back
            // whole.
            Console.SetIn(new StringReader("Smith, {J}\n"));
            Game1.livesRemaining = 0;
            game.Frames(2);
            Assert.Equal("gameOver", game.State);
            Assert.Equal("gameOverMusic", GameFixture.Song);
            string[] lines = File.ReadAllLines("scores.adm");
            Assert.Equal(10, lines.Length);
            Assert.Equal("Smith, {J},0", lines[0]);
            // The table is filled out to ten lines with NEW,0 entries.
            Assert.Equal("NEW,0", lines[9]);

            // The next game over reads the name back whole and keeps it below a better score.
            game.Press(Keys.Enter);
            game.Press(Keys.Escape);
            Console.SetIn(new StringReader("Second\n"));
            // This gives the second game a score of 1, which ranks above Smith's 0.
            game.TaskMaster.TasksCompleted = 1;
            Game1.livesRemaining = 0;
            game.Frames(1);
            lines = File.ReadAllLines("scores.adm");
            Assert.Equal("Second,1", lines[0]);
            Assert.Equal("Smith, {J},0", lines[1]);
        }

        [Fact]
        public void AScoreBelowEveryEntryLeavesTheTableAsItWas()
        {
            game.NewGame();
            // The scores run from 19 down to 10, so a score of 0 ranks below all of them.
            string[] table = Enumerable.Range(1, 10).Select(i => "name" + i + "," + (20 - i)).ToArray();
            File.WriteAllLines("scores.adm", table);
            Console.SetIn(new StringReader("Intruder\n"));
            Game1.livesRemaining = 0;
            game.Frames(1);
            Assert.Equal(table, File.ReadAllLines("scores.adm"));
        }

        [Fact]
        public void EnterOnGameOverGivesAFreshPausedGameWithGameMusic()
        {
            game.NewGame();
            Player oldBlue = Blue;
            // A nonzero time shows the reset below.
            Game1.TotalElapsedTime = 500;
            Game1.livesRemaining = 0;
            game.Frames(1);
            game.Press(Keys.Enter);
            // A restart lands in the pause state, which is why NewGame presses Escape afterwards.
            Assert.Equal("paused", game.State);
            Assert.Equal(10, Game1.livesRemaining);
            Assert.Equal(0, Game1.TotalElapsedTime);
            Assert.NotSame(oldBlue, Blue);
            Assert.Equal(4, game.TaskMaster.CurrentTasks.Count);
            Assert.Equal("gameMusic1", GameFixture.Song);
        }
    }
}
