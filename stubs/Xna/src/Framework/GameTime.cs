// Stand-in for XNA 3.1: Microsoft.Xna.Framework.GameTime (fixed step of 1/60 s in the stand-in loop).
using System;

namespace Microsoft.Xna.Framework
{
    public class GameTime
    {
        TimeSpan elapsedRealTime, elapsedGameTime;

        public GameTime() { }

        /// <summary>
        /// Both totals are discarded here; XNA's GameTime keeps and exposes them.
        /// </summary>
        public GameTime(TimeSpan totalRealTime, TimeSpan elapsedRealTime, TimeSpan totalGameTime, TimeSpan elapsedGameTime)
        {
            this.elapsedRealTime = elapsedRealTime;
            this.elapsedGameTime = elapsedGameTime;
        }

        public TimeSpan ElapsedGameTime { get { return elapsedGameTime; } }
        public TimeSpan ElapsedRealTime { get { return elapsedRealTime; } }
    }
}
