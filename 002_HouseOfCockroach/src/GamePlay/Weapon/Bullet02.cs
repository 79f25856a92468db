/*
 * A bomb projectile with the same frustum-based visibility as the player bullets, but with one
 * shared model, four times scale and a starting lifetime of 8000. Other code writes its position,
 * direction, lifetime and explosion flag through public fields. Restart resets the lifetime, wall
 * and explode flags for reuse, and Update rebuilds the world matrix and the visibility flag that
 * Draw checks.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using fernEngine.camera;

namespace House_Of_Cockroach.GamePlay.Weapon
{
    public class Bullet02 : fernEngine.physics.FernModel
    {
        public Vector3 curPos;
        public Vector3 lastPos;

        public Vector3 direction;

        public float timeLife;

        public float distanceToMainWall;

        public bool isNeverHitWall;

        /// <summary>
        /// Static, so every bomb shares the same four-times scale matrix.
        /// </summary>
        private static Matrix matScale = Matrix.CreateScale(4);

        public bool isAlive;

        public bool isExplore;
        public bool isDraw;

        bool insideCam;

        Matrix matTrans;
      

        public Bullet02(Game game, ContentManager gamePlayContent,Color color)
            : base(game)
        {
            model = gamePlayContent.Load<Model>("Models\\Weapon\\Ball_Bomb");
            InitCommonData();

            isAlive = false;
            curPos = Vector3.Zero;
            lastPos = Vector3.Zero;
            direction = Vector3.Zero;
            timeLife = 8000;
            distanceToMainWall = 0;
            isNeverHitWall = false;
            isExplore = false;

            ambientLightColor1 = color.ToVector4();
            TechniqueSelection(fernEngine.physics.Technique.FormulaOfCockroach);

            matTrans = new Matrix();
            
        }

        public void Restart()
        {
            isAlive = false;
            timeLife = 8000;
            distanceToMainWall = 0;
            isNeverHitWall = false;
            isExplore = false;
        }


        public override void Update(Camera camera, GameTime gameTime)
        {
           
            Matrix.CreateTranslation(ref curPos,out matTrans);

            // Scale is applied before translation, so the model is enlarged about its origin
            // before it moves to curPos.
            Matrix.Multiply(ref matScale, ref matTrans,out world);

            BoundingFrustum cameraSight = camera.cameraSight;
            fernEngine.utils.XNAUtils.TransformBoundingSphere(totalBoundingSphere, ref world, ref transFormBoundingSphere);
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
                    // Hidden while timeLife is above 7960, which is within 40 of its starting
                    // 8000. Restart leaves isDraw as it is, so this delay applies only while
                    // isDraw is still false.
                    if (timeLife > 7960)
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
            {
                base.Draw(camera);
               
            }
        }
    }
}
