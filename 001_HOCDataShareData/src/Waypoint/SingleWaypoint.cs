/*
 * A serializable waypoint holding a position, a rotation, an animation index and a speed, each
 * stored as a plain field.
 */
using Microsoft.Xna.Framework.Content;

namespace HOCData.ShareData.Waypoint
{
    public class SingleWaypoint
    {
        [ContentSerializer]
        public float posX;
        [ContentSerializer]
        public float posY;
        [ContentSerializer]
        public float posZ;
        [ContentSerializer]
        public float rotX;
        [ContentSerializer]
        public float rotY;
        [ContentSerializer]
        public float rotZ;

        [ContentSerializer]
        public int anim;

        [ContentSerializer]
        public float speed;

        public SingleWaypoint() { }
        /// <summary>
        /// Sets speed to 1, while the parameterless constructor leaves it at 0; anim stays 0 either
        /// way.
        /// </summary>
        public SingleWaypoint(float posX, float posY, float posZ, float rotX, float rotY, float rotZ)
        {
            this.posX = posX;
            this.posY = posY;
            this.posZ = posZ;
            this.rotX = rotX;
            this.rotY = rotY;
            this.rotZ = rotZ;
            this.speed = 1;
        }
    }
}
