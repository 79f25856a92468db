/*
 * Holds one int per level, for levels 1 to 14, in a single field and an lrbrl coop field. Every
 * field carries the ContentSerializer attribute, so the XNA content serializer can write the whole
 * object to XML and read it back.
 */
using Microsoft.Xna.Framework.Content;

namespace House_Of_Cockroach.Storage
{
    public class HiscoreXML
    {
        /// <summary>
        /// Fields come in level order, each levelNsingle followed by its lrbrlNcoop partner; a new
        /// field needs the same attribute to be serialized.
        /// </summary>
        [ContentSerializer]
        public int level1single;
        [ContentSerializer]
        public int lrbrl1coop;

        [ContentSerializer]
        public int level2single;
        [ContentSerializer]
        public int lrbrl2coop;

        [ContentSerializer]
        public int level3single;
        [ContentSerializer]
        public  int lrbrl3coop;

        [ContentSerializer]
        public int level4single;
        [ContentSerializer]
        public  int lrbrl4coop;

        [ContentSerializer]
        public int level5single;
        [ContentSerializer]
        public  int lrbrl5coop;

        [ContentSerializer]
        public int level6single;
        [ContentSerializer]
        public  int lrbrl6coop;

        [ContentSerializer]
        public int level7single;
        [ContentSerializer]
        public  int lrbrl7coop;

        [ContentSerializer]
        public int level8single;
        [ContentSerializer]
        public  int lrbrl8coop;

        [ContentSerializer]
        public int level9single;
        [ContentSerializer]
        public  int lrbrl9coop;

        [ContentSerializer]
        public int level10single;
        [ContentSerializer]
        public  int lrbrl10coop;

        [ContentSerializer]
        public int level11single;
        [ContentSerializer]
        public  int lrbrl11coop;

        [ContentSerializer]
        public int level12single;
        [ContentSerializer]
        public  int lrbrl12coop;

        [ContentSerializer]
        public int level13single;
        [ContentSerializer]
        public  int lrbrl13coop;

        [ContentSerializer]
        public int level14single;
        [ContentSerializer]
        public  int lrbrl14coop;

        /// <summary>
        /// The serializer creates the object through this parameterless constructor and then fills
        /// in the fields.
        /// </summary>
        public HiscoreXML()
        {
        }
    }
}
