using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace crazyKitchen
{
    /// <summary>
    /// Random events that hit butlers during play: frozen, on fire, confused, or all moved to new
    /// places. Times count frames.
    /// </summary>
    public static class RandomEvents
    {
        const int EFFECTTIME = 600;     // How long freezing, fire and confusion last.
        const int MESSAGETIME = 240;    // How long the message stays on screen.

        private static SpriteFont eventFont;
        private static string message = "";
        private static int messageTimer = 0;

        public static void LoadContent(ContentManager Content)
        {
            eventFont = Content.Load<SpriteFont>("Graphics\\eventFont");
        }

        /// <summary>
        /// Picks one of the four events at random and applies it to one or two random butlers, or
        /// moves all of them.
        /// </summary>
        public static void GenerateEvent(List<Player> players)
        {
            List<Player> shuffled = players.OrderBy(player => Game1.random.Next()).ToList();
            List<Player> hit = shuffled.Take(Game1.random.Next(1, 3)).ToList();
            string names = Game1.PlayerListToColors(hit);

            switch (Game1.random.Next(0, 4))
            {
                case 0:
                    hit.ForEach(player => player.FrozenTimer = EFFECTTIME);
                    message = names + " FROZEN! A TEAMMATE'S ACTION KEY THAWS";
                    break;
                case 1:
                    hit.ForEach(player => player.FireTimer = EFFECTTIME);
                    message = names + " ON FIRE! A TEAMMATE'S ACTION KEY PUTS IT OUT";
                    break;
                case 2:
                    hit.ForEach(player => player.ConfusedTimer = EFFECTTIME);
                    message = names + " CONFUSED!";
                    break;
                default:
                    // The butlers' own places, shuffled, so that nobody lands in a wall.
                    Game1.MovePlayers(shuffled.Select(player => player.Position).ToList());
                    message = Game1.PlayerListToColors(players) + " MOVED!";
                    break;
            }
            messageTimer = MESSAGETIME;
        }

        /// <summary>
        /// Shows the last event's message for a while and marks burning and confused butlers.
        /// </summary>
        public static void Draw(SpriteBatch spriteBatch, List<Player> players)
        {
            if (messageTimer > 0)
            {
                messageTimer--;
                spriteBatch.DrawString(eventFont, message, new Vector2(640 - eventFont.MeasureString(message).X / 2, 40), Color.White);
            }

            foreach (Player player in players)
            {
                if (player.FireTimer > 0)
                    spriteBatch.DrawString(eventFont, "FIRE", player.Position + new Vector2(32, 0), Color.OrangeRed);
                if (player.ConfusedTimer > 0)
                    spriteBatch.DrawString(eventFont, "?", player.Position + new Vector2(32, 0), Color.White);
            }
        }
    }
}
