/*
 * Holds one player's saved settings; StorageManager stores four of these inside MyGameConfigXML,
 * defaulting to index 0, speed 1 and no invert.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

using Microsoft.Xna.Framework.Content;

namespace House_Of_Cockroach.Storage
{
    public class PlayerDataXML
    {
        [ContentSerializer]
        public bool isInvert;

        [ContentSerializer]
        public float curSpeed;

        [ContentSerializer]
        public short curIndex;
    }
}
