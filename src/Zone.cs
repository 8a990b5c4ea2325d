/*
 * Keeps one fixed rectangle per zone and can draw it as a faint overlay; every zone shares one
 * debug texture, so LoadContentDebug must run before any DrawDebug call.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace crazyKitchen
{
    /// <summary>
    /// An area of the map in screen coordinates, drawn see-through over the map for debugging.
    /// </summary>
    public class Zone
    {
        private static Texture2D debugTexture;
        private Rectangle areaCollisionBox;

        public Rectangle AreaCollisionBox
        {
            get { return areaCollisionBox; }
        }

        public Zone(Rectangle areaCollisionBox)
        {
            this.areaCollisionBox = areaCollisionBox;
        }

        public static void LoadContentDebug(ContentManager Content)
        {
            debugTexture = Content.Load<Texture2D>(@"Graphics\UI\test_texture");
        }

        public void DrawDebug(SpriteBatch spriteBatch)
        {
            // Scaling white by 0.3 scales all four channels, which draws the texture at 30%
            // opacity.
            spriteBatch.Draw(debugTexture, areaCollisionBox, Color.White * 0.3f);
        }
    }
}
