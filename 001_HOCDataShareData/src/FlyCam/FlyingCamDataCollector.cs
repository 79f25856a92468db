/*
 * A serializable list of camera keys. The collector holds an array of records, and each record
 * stores a camera position, a look-at target, a float time value and a short moving-type code.
 * Positions are split into separate floats so that each component is stored as its own serialized
 * field.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
namespace HOCData.ShareData.FlyCam
{
    public class FlyingCamDataCollector
    {
        [ContentSerializer]
        public FlyingCamData[] flyingCamData;
        public FlyingCamDataCollector(){}
    }
    public class FlyingCamData
    {
        [ContentSerializer]
        public float camPosX;
        [ContentSerializer]
        public float camPosY;
        [ContentSerializer]
        public float camPosZ;

        [ContentSerializer]
        public float camTargetX;
        [ContentSerializer]
        public float camTargetY;
        [ContentSerializer]
        public float camTargetZ;

        [ContentSerializer]
        public float bzTime;


        /// <summary>
        /// Stored as a short code; this type defines no meaning for its values.
        /// </summary>
        [ContentSerializer]
        public short movingType;

        public FlyingCamData() { }
        /// <summary>
        /// Unpacks the two vectors into component fields, giving the same result as the all-float
        /// constructor when X, Y and Z are passed in that order.
        /// </summary>
        public FlyingCamData(Vector3 camPos, Vector3 camTarget, float bzTime, short movingType)
        {
            this.camPosX = camPos.X;
            this.camPosY = camPos.Y;
            this.camPosZ = camPos.Z;

            this.camTargetX = camTarget.X;
            this.camTargetY = camTarget.Y;
            this.camTargetZ = camTarget.Z;


            this.bzTime = bzTime;

            this.movingType = movingType;
        }

        public FlyingCamData(float camPosX, float camPosY, float camPosZ, float camTargetX, float camTargetY, float camTargetZ, float bzTime, short movingType)
        {
            this.camPosX = camPosX;
            this.camPosY = camPosY;
            this.camPosZ = camPosZ;

            this.camTargetX = camTargetX;
            this.camTargetY = camTargetY;
            this.camTargetZ = camTargetZ;


            this.bzTime = bzTime;

            this.movingType = movingType;
        }
    }
}
