using Microsoft.Xna.Framework;

namespace crazyKitchen
{
    /// <summary>
    /// A named zone: an appliance that tasks send butlers to, or the switch and danger zones.
    /// </summary>
    public class ApplianceZone : Zone
    {
        private string name;

        public string Name
        {
            get { return name; }
        }

        public ApplianceZone(Rectangle areaCollisionBox, string name)
            : base(areaCollisionBox)
        {
            this.name = name;
        }
    }
}
