using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace crazyKitchen
{
    /// <summary>
    /// One task: its players must bring the item to the appliance before the time limit. Times
    /// count frames.
    /// </summary>
    public class Task
    {
        // Item names by item id, as in Player's item textures.
        private static readonly string[] itemNames = { "NOTHING", "FISH", "TOILET PAPER", "TOOLS", "BOOK", "FLOWER" };
        private static Texture2D markTexture;

        private int itemNeeded;
        private ApplianceZone applianceNeeded;
        private List<Player> playersNeeded;
        private int timeLimit;
        private int elapsedTime = 0;

        // Set by Update and read by TaskMaster right after it.
        public bool isSucceeded = false;
        public bool isFailed = false;

        public int ItemNeeded
        {
            get { return itemNeeded; }
        }

        public ApplianceZone ApplianceNeeded
        {
            get { return applianceNeeded; }
        }

        public List<Player> PlayersNeeded
        {
            get { return playersNeeded; }
        }

        public int TimeLimit
        {
            get { return timeLimit; }
        }

        public int ElapsedTime
        {
            get { return elapsedTime; }
        }

        public Task(int itemNeeded, ApplianceZone applianceNeeded, List<Player> playersNeeded, int timeLimit)
        {
            this.itemNeeded = itemNeeded;
            this.applianceNeeded = applianceNeeded;
            this.playersNeeded = playersNeeded;
            this.timeLimit = timeLimit;
        }

        public static void LoadContent(ContentManager Content)
        {
            markTexture = Content.Load<Texture2D>(@"Graphics\UI\test_texture");
        }

        /// <summary>
        /// Succeeds when every player of the task stands on the appliance holding the item, and
        /// fails when the time runs out first.
        /// </summary>
        public void Update()
        {
            elapsedTime++;

            if (playersNeeded.All(player => player.ItemHeld == itemNeeded && player.InteractionCollisionBox.Intersects(applianceNeeded.AreaCollisionBox)))
                isSucceeded = true;
            else if (elapsedTime >= timeLimit)
                isFailed = true;
        }

        public string TaskInstruction()
        {
            return "BRING " + itemNames[itemNeeded] + " TO " + applianceNeeded.Name;
        }

        /// <summary>
        /// Marks the item's zone and the appliance with a square for each player, in their colour,
        /// moved right by offset so that the four tasks' marks sit side by side.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, List<ItemZone> itemZones, int offset)
        {
            for (int i = 0; i < playersNeeded.Count; i++)
            {
                // Item 0 is nothing, picked up nowhere.
                if (itemNeeded > 0)
                    spriteBatch.Draw(markTexture, Mark(itemZones[itemNeeded].AreaCollisionBox, offset, i), playersNeeded[i].Color);
                spriteBatch.Draw(markTexture, Mark(applianceNeeded.AreaCollisionBox, offset, i), playersNeeded[i].Color);
            }
        }

        // A 12x12 square at the zone's centre, one row down for the second player.
        private static Rectangle Mark(Rectangle zone, int offset, int row)
        {
            return new Rectangle(zone.Center.X + offset - 6, zone.Center.Y - 6 + row * 14, 12, 12);
        }
    }
}
