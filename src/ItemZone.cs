using Microsoft.Xna.Framework;

namespace crazyKitchen
{
    /// <summary>
    /// A zone where a butler picks up the item ItemId, an index into Player's item textures.
    /// </summary>
    public class ItemZone : Zone
    {
        private int itemId;

        public int ItemId
        {
            get { return itemId; }
        }

        public ItemZone(Rectangle areaCollisionBox, int itemId)
            : base(areaCollisionBox)
        {
            this.itemId = itemId;
        }
    }
}
