/*
 * Serializable enemy path data. WaveWaypoint holds an array of EnemyWaypoint entries, and each
 * entry holds a SingleWaypoint list plus a model index, a loop flag, a start index, timing values,
 * a set number and shadow settings.
 */
using Microsoft.Xna.Framework.Content;
namespace HOCData.ShareData.Waypoint
{
    public class WaveWaypoint
    {
        [ContentSerializer]
        public EnemyWaypoint[] waveList;
        public WaveWaypoint() { }
    }
    public class EnemyWaypoint
    {
        [ContentSerializer]
        public SingleWaypoint[] waypointList;
        [ContentSerializer]
        public int model;
        [ContentSerializer]
        public bool isLooping = false;
        [ContentSerializer]
        public int startIndex;
        [ContentSerializer]
        public float delayTime;
        [ContentSerializer]
        public int set;
        [ContentSerializer]
        public float endTime;
        [ContentSerializer]
        public float shadowDis;
        [ContentSerializer]
        public float shaDowAlpha;

        public EnemyWaypoint() { }
        /// <summary>
        /// Leaves endTime, set, shadowDis and shaDowAlpha at 0 and waypointList null.
        /// </summary>
        public EnemyWaypoint(int model, bool isLooping, int startIndex, float delayTime)
        {
            this.model = model;
            this.isLooping = isLooping;
            this.startIndex = startIndex;
            this.delayTime = delayTime;
        }
        /// <summary>
        /// Takes endTime before set, the reverse of their field order, so positional calls must
        /// match this parameter list.
        /// </summary>
        public EnemyWaypoint(int model, bool isLooping, int startIndex, float delayTime,float endTime,int set, float shadowDis, float shaDowAlpha)
        {
            this.model = model;
            this.isLooping = isLooping;
            this.startIndex = startIndex;
            this.delayTime = delayTime;
            this.endTime = endTime;
            this.set = set;
            this.shadowDis = shadowDis;
            this.shaDowAlpha = shaDowAlpha;
        }
    }
}
