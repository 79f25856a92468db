/*
 * Game settings read or written through the XNA content serializer: a sound switch and one
 * PlayerDataXML per player slot, each field tagged for serialization.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace House_Of_Cockroach.Storage
{
    public class MyGameConfigXML
    {
        [ContentSerializer]
        public bool SoundEnable;
        [ContentSerializer]
        public PlayerDataXML player1;
        [ContentSerializer]
        public PlayerDataXML player2;
        [ContentSerializer]
        public PlayerDataXML player3;
        [ContentSerializer]
        public PlayerDataXML player4;

        public MyGameConfigXML()
        { 
        
        }
    }
}
