/*
 * A projectile model for one player. The constructor picks a ball model by player index, tints it
 * with the given color and seeds three random spin angles. Position, direction, lifetime and
 * wall-hit data are public fields that other code writes and reads, and Restart returns them to
 * the spawn state so an instance can be reused. Each Update places the model at curPos at double
 * scale and tests its bounding sphere against the camera frustum; Draw renders only when that test
 * passed.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using fernEngine;
using fernEngine.camera;
using fernEngine.physics;
using fernEngine.utils;

namespace House_Of_Cockroach.GamePlay.Weapon
{
    public class Bullet01 : FernModel
    {
        public Vector3 curPos;
        public Vector3 lastPos;

        public Vector3 direction;

        public float timeLife;

        public float distanceToMainWall;

        public bool isNeverHitWall;

        /// <summary>
        /// Restart zeroes its first two points; the constructor starts all three at the origin.
        /// </summary>
        public Triangle wallHitedTriangle;

        /// <summary>
        /// Static, so one matrix is built once and shared by every instance.
        /// </summary>
        private static Matrix matScale = Matrix.CreateScale(2);

        public bool isAlive;
        /// <summary>
        /// Latches to true the first time the bullet is in view after its opening moments; from
        /// then on only the frustum test decides visibility.
        /// </summary>
        public bool isDraw;

        bool insideCam;
        public bool isHitWallYet;

        Matrix matYawPitchRaw;
        Matrix matTrans;

         float rotZ ;
        float rotY;
        float rotX ;


        public Bullet01(Game game, ContentManager gamePlayContent, Color color, PlayerIndex playerIndex)
            : base(game)
        {
            if (playerIndex == PlayerIndex.One)
                model = gamePlayContent.Load<Model>("Models\\Weapon\\Ball_p1");
            else if (playerIndex == PlayerIndex.Two)
                model = gamePlayContent.Load<Model>("Models\\Weapon\\Ball_p2");
            else if (playerIndex == PlayerIndex.Three)
                model = gamePlayContent.Load<Model>("Models\\Weapon\\Ball_p3");
            else if (playerIndex == PlayerIndex.Four)
                model = gamePlayContent.Load<Model>("Models\\Weapon\\Ball_p4");

            curPos = Vector3.Zero;
            lastPos = Vector3.Zero;
            direction = Vector3.Zero;
            InitCommonData();
           
            isAlive = false;
            isDraw = false;
            timeLife = 4000;
            distanceToMainWall = 0;
            isNeverHitWall = false;

            ambientLightColor1 = color.ToVector4();
            TechniqueSelection(fernEngine.physics.Technique.FormulaOfCockroach);

            wallHitedTriangle = new Triangle(Vector3.Zero, Vector3.Zero, Vector3.Zero);

           
            // Each angle lies in [-0.3, 0.3], since the Lerp runs from 0.3 at 0 to -0.3 at 1.
            rotZ = MathHelper.Lerp( .3f, -.3f,(float)Game1.random.NextDouble());
            rotY = MathHelper.Lerp( .3f,-.3f,(float)Game1.random.NextDouble());
            rotX = MathHelper.Lerp( .3f,-.3f,(float)Game1.random.NextDouble());

            matTrans = new Matrix();
            matYawPitchRaw = new Matrix();
        }

        public void Restart()
        {
            isAlive = false;
            isDraw = false;
            timeLife = 4000;
            distanceToMainWall = 0;
            isNeverHitWall = false;
            wallHitedTriangle.points[0].X = 0;
            wallHitedTriangle.points[0].Y = 0;
            wallHitedTriangle.points[0].Z = 0;

            wallHitedTriangle.points[1].X =0;
            wallHitedTriangle.points[1].Y =0;
            wallHitedTriangle.points[1].Z =0;
        }


        public override void Update(Camera camera, GameTime gameTime)
        {
            // Each call doubles the angles; the % 2π that follows keeps every angle within (-2π,
            // 2π) with its sign unchanged.
            rotZ = rotZ + rotZ;
            rotY = rotY + rotY;
            rotX = rotX + rotX;


            rotZ %= (MathHelper.Pi * 2);
            rotY %= (MathHelper.Pi * 2);
            rotX %= (MathHelper.Pi * 2);

            Matrix.CreateFromYawPitchRoll(rotZ, rotY, rotX,out matYawPitchRaw);

            Matrix.CreateTranslation(ref curPos,out matTrans);

            // The world matrix is scale followed by translation, so the ball is enlarged about its
            // own origin before it moves to curPos.
            Matrix.Multiply(ref matScale, ref matTrans, out world);

            BoundingFrustum cameraSight = camera.cameraSight;
            XNAUtils.TransformBoundingSphere(totalBoundingSphere, ref world, ref transFormBoundingSphere);
            ContainmentType containmentType = cameraSight.Contains(transFormBoundingSphere);

            if (containmentType == ContainmentType.Disjoint)
            {
                insideCam = false;
            }
            else
            {
                insideCam = true;
                if (isDraw == false)
                {
                    // Stays hidden while timeLife is above 3950, which is within 50 of its
                    // starting 4000. Once it falls lower while the sphere is in view, isDraw is
                    // set and this check no longer applies.
                    if (timeLife > 3950)
                    {
                        insideCam = false;
                    }
                        
                    else
                        isDraw = true;

                }
            }
        }
        public override void Draw(Camera camera)
        {
            if (insideCam)
               base.Draw(camera);
        }
    }
}
