/*
 * Tests the engine's collision, reflection, camera picking, view culling, animation, particle and
 * bloom code against assets written while the tests run. Every test instance makes its own
 * temporary folder with an Effect subfolder, a Game whose graphics device is applied, and a
 * ContentManager rooted at that folder; Dispose deletes the folder again. Write and Asset produce
 * the asset text, TriangleXml and LoadHitModel turn triangle lists into loadable collision models,
 * and Step turns a number of seconds into a GameTime for Update calls.
 */
using System;
using System.IO;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using fernEngine.camera;
using fernEngine.MyEffect;
using fernEngine.partical.ms;
using fernEngine.partical.ms.system;
using fernEngine.physics;
using fernEngine.physics.skinnedModel;
using fernEngine.utils.math;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The engine rules the game's jobs rest on. Content (models, effects, textures) is written
    /// as XNA intermediate XML or placeholder files into a temporary content root.
    /// </summary>
    public class FernEngineTests : IDisposable
    {
        Game game;
        ContentManager content;
        string root;

        public FernEngineTests()
        {
            // Format "N" gives 32 hex digits without hyphens, so repeated or parallel runs each
            // get a folder of their own.
            root = Path.Combine(Path.GetTempPath(), "fernEngineTests" + Guid.NewGuid().ToString("N"));
            // Several tests write effect files under Effect/, and File.WriteAllText does not
            // create missing folders, so the folder has to exist first.
            Directory.CreateDirectory(Path.Combine(root, "Effect"));
            game = new Game();
            new GraphicsDeviceManager(game).ApplyChanges(); // 800 x 600
            content = new ContentManager(game.Services, root);
        }

        public void Dispose()
        {
            // Recursive delete, so every asset a test wrote goes with the folder.
            Directory.Delete(root, true);
        }

        #region Content
        void Write(string name, string text)
        {
            File.WriteAllText(Path.Combine(root, name), text);
        }

        static string Asset(string type, string body)
        {
            // Asset("T", "<X/>") gives <XnaContent><Asset Type="T"><X/></Asset></XnaContent>; the
            // body must already be valid XML.
            return "<XnaContent><Asset Type=\"" + type + "\">" + body + "</Asset></XnaContent>";
        }

        /// <summary>Triangle (-s,-s,z) (s,-s,z) (0,s,z): it holds (0,0,z).</summary>
        static string TriangleXml(float s, float z)
        {
            // The invariant culture keeps a dot as the decimal sign in any locale; TriangleXml(50,
            // -20) gives the points "-50 -50 -20", "50 -50 -20" and "0 50 -20".
            return string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "<Item><points><Item>{0} {0} {1}</Item><Item>{2} {0} {1}</Item><Item>0 {2} {1}</Item></points></Item>",
                -s, z, s);
        }

        /// <summary>A model of one mesh whose Tag is the given triangles.</summary>
        Model LoadHitModel(string name, string triangles)
        {
            // One mesh with a bounding sphere of radius 50 at the origin, one empty mesh part, and
            // a Tag typed as a Triangle array built from the given items.
            Write(name + ".xml", Asset("Microsoft.Xna.Framework.Graphics.Model",
                "<Meshes><Item><BoundingSphere>0 0 0 50</BoundingSphere><MeshParts><Item/></MeshParts>"
                + "<Tag Type=\"fernEngine.Triangle[]\">" + triangles + "</Tag></Item></Meshes>"));
            return content.Load<Model>(name);
        }
        #endregion

        /// <summary>
        /// The walls lie in the planes z = -20 and z = -10. From the origin along -z they are 10
        /// and 20 away; from z = -15 along +z the wall at -10 is 5 ahead and the one at -20 is
        /// behind; from z = -30 along -z both are behind; along +x the ray runs parallel to both.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 0, 0, 0, -1, true, 10)]    // two walls ahead: the nearer one
        [InlineData(0, 0, -15, 0, 0, 1, true, 5)]    // one wall ahead, one behind
        [InlineData(0, 0, -30, 0, 0, -1, false, 0)]  // both walls behind
        [InlineData(0, 0, 0, 1, 0, 0, false, 0)]     // beside the walls
        public void RayHitsNearestTriangleAheadOfIt(float px, float py, float pz, float dx, float dy, float dz,
            bool hit, float expected)
        {
            FernModel room = new FernModel(game);
            // The same loaded model serves both as the drawn model and as the collision model.
            room.model = room.collisModel = LoadHitModel("room", TriangleXml(50, -20) + TriangleXml(50, -10));
            room.InitCommonData();

            float distance = 0;
            Assert.Equal(hit, room.ModelRayTriangleCollision(new Ray(new Vector3(px, py, pz), new Vector3(dx, dy, dz)), ref distance));
            // On a miss the expected distance is 0, the value it was given before the call.
            Assert.Equal(expected, distance, 3);
            // The hit point's z is the start z plus the direction z times the distance, e.g. 0 +
            // (-1) * 10 = -10, which must be the z of the hit wall's first point.
            if (hit)
                Assert.Equal(pz + dz * expected, room.collisionTriangle.P0.Z, 3);
        }

        [Theory]
        [InlineData(8, 1000, true)]   // the scaled triangle reaches y = 8
        [InlineData(11, 1000, false)] // but not y = 11
        [InlineData(8, 50, false)]    // its sphere is farther than 50
        public void RayHitsAnimatedModelUnderItsWorld(float y, float maxDistance, bool hit)
        {
            // Triangle in the model's z = 0 plane; scaled 2, turned to face x, moved to x = 100.
            FernAnimModel enemy = new FernAnimModel(game);
            enemy.collisModel = LoadHitModel("enemy_hit", TriangleXml(5, 0));
            enemy.totalBoundingSphere = new BoundingSphere(Vector3.Zero, 10);
            // In row-vector order the scale comes first: the points (±5, -5, 0) and (0, 5, 0)
            // become (±10, -10, 0) and (0, 10, 0). The Y rotation by π/2 maps (x, y, z) to (z, y,
            // -x), so the triangle stands in the plane x = 0, and the translation moves it to x =
            // 100. Along the line z = 0 it covers y from -10 to 10.
            enemy.world = Matrix.CreateScale(2) * Matrix.CreateRotationY(MathHelper.PiOver2)
                * Matrix.CreateTranslation(new Vector3(100, 0, 0));
            // The ray starts on the y axis and runs along +x, so any hit is at distance 100.
            Ray ray = new Ray(new Vector3(0, y, 0), Vector3.UnitX);

            float distance = 0;
            bool noTriangle = false;
            Assert.Equal(hit, enemy.ModelRayTriangleCollision(ray, ref distance, maxDistance, ref noTriangle));
            Assert.Equal(hit ? 100 : 0, distance, 3);

            distance = 0;
            // The overload without a distance limit is expected to hit exactly when the triangle
            // is reached, that is at y = 8 and not at y = 11, whatever maxDistance was.
            Assert.Equal(y == 8, enemy.ModelRayTriangleCollision(ray, ref distance));
        }

        /// <summary>
        /// The expected results fit r = v - 2(v·n)n: (1, -1, 0) with n = (0, 1, 0) has v·n = -1,
        /// giving (1, 1, 0); (0, 0, -20) with n = (0, 0, 1) gives (0, 0, 20); (3, 0, 4) is parallel
        /// to its plane, v·n = 0, so it comes back unchanged.
        /// </summary>
        [Theory]
        [InlineData(1, -1, 0, 0, 1, 0, 1, 1, 0)]
        [InlineData(0, 0, -20, 0, 0, 1, 0, 0, 20)]
        [InlineData(3, 0, 4, 0, 1, 0, 3, 0, 4)]
        public void ReflectionMirrorsAboutTheNormal(float vx, float vy, float vz, float nx, float ny, float nz,
            float rx, float ry, float rz)
        {
            Vector3 result = Vector3.Zero;
            FernMath.ReflectionVector3(new Vector3(vx, vy, vz), new Vector3(nx, ny, nz), ref result);
            Assert.Equal(new Vector3(rx, ry, rz), result);
        }

        [Theory]
        [InlineData(0, -100)]
        [InlineData(100, -100)]
        [InlineData(-30, 5)]
        public void ScreenCentreRayGoesAlongTheView(float tx, float tz)
        {
            Vector3 position = new Vector3(10, 20, 30);
            // For example, (100, -100) normalizes to about (0.7071, 0, -0.7071) and (-30, 5) to
            // about (-0.9864, 0, 0.1644); the target is 50 units along that direction.
            Vector3 direction = Vector3.Normalize(new Vector3(tx, 0, tz));
            Camera camera = new Camera(game, position, position + direction * 50, Vector3.Up);
            Ray ray = new Ray();
            Vector3 near = Vector3.Zero, far = Vector3.Zero;
            // The centre pixel of the 800 by 600 back buffer.
            Vector2 centre = new Vector2(400, 300);

            CameraHelper.GetRayPointInModel(game.GraphicsDevice, camera, ref ray, ref near, ref far, ref centre);

            // Both checks use a tolerance, since unprojecting through an inverted matrix gives
            // small float errors.
            Assert.True(Vector3.Distance(direction, ray.Direction) < 1e-3f);
            Assert.True(Vector3.Distance(position + direction, ray.Position) < 1e-2f); // near plane at 1
        }

        [Theory]
        [InlineData(0, 0, -100, 1, ContainmentType.Contains)]
        [InlineData(0, 0, 100, 1, ContainmentType.Disjoint)]      // behind
        [InlineData(500, 0, -100, 1, ContainmentType.Disjoint)]   // beside
        [InlineData(0, 0, -1, 2, ContainmentType.Intersects)]     // across the near plane
        public void SightHoldsWhatTheCameraSees(float x, float y, float z, float radius, ContainmentType expected)
        {
            // The camera looks along -z. After the move to the origin, a sphere at z = 100 is
            // behind it, and a radius-2 sphere at z = -1 spans z from 1 to -3, so it covers the
            // camera's own position and cannot lie wholly inside.
            Camera camera = new Camera(game, new Vector3(0, 0, 300), new Vector3(0, 0, 200), Vector3.Up);
            camera.cameraPosition = Vector3.Zero; // the sight follows on Update
            camera.Update(new GameTime());

            Assert.Equal(expected, camera.cameraSight.Contains(new BoundingSphere(new Vector3(x, y, z), radius)));
        }

        [Theory]
        [InlineData(true, 0.5, 1)]
        [InlineData(true, 1.5, 2)]
        [InlineData(true, 2.5, 1)]   // past key 3: back to key 1
        [InlineData(false, 2.5, 3)]  // holds on key 3
        [InlineData(false, 10, 3)]
        public void LocalClipLoopsOrHoldsBetweenItsKeys(bool looping, double seconds, float expectedX)
        {
            // One bone; at second k (k = 0..4) it moves to x = k. Key k is second k.
            StringBuilder keys = new StringBuilder();
            for (int k = 0; k <= 4; k++)
                keys.Append("<Item><Bone>0</Bone><Time>PT" + k + "S</Time><Transform>1 0 0 0 0 1 0 0 0 0 1 0 " + k + " 0 0 1</Transform></Item>");
            // With identity bind and inverse bind poses, and a single bone whose parent is -1, the
            // bone transforms and skin transforms are expected to carry the same x.
            string identity = "<Item>1 0 0 0 0 1 0 0 0 0 1 0 0 0 0 1</Item>";
            Write("skin.xml", Asset("fernEngine.physics.skinnedModel.SkinningData",
                "<AnimationClips><Item><Key>Take 001</Key><Value><Duration>PT4S</Duration><Keyframes>" + keys
                + "</Keyframes></Value></Item></AnimationClips><BindPose>" + identity + "</BindPose><InverseBindPose>"
                + identity + "</InverseBindPose><SkeletonHierarchy>-1</SkeletonHierarchy>"));
            SkinningData skin = content.Load<SkinningData>("skin");

            AnimationPlayer player = new AnimationPlayer(skin);
            player.StartClip(skin.AnimationClips["Take 001"]);
            // The first 3.5 seconds leave the player between keys 3 and 4, so the expected values
            // show that LoadLocalClip does not keep that time.
            player.Update(TimeSpan.FromSeconds(3.5), true, Matrix.Identity);
            player.LoadLocalClip(1, 3, looping);
            player.Update(TimeSpan.FromSeconds(seconds), true, Matrix.Identity);

            Assert.Equal(expectedX, player.GetBoneTransforms()[0].M41);
            Assert.Equal(expectedX, player.GetSkinTransforms()[0].M41);
        }

        class Sparks : ParticleSystem
        {
            /// <summary>
            /// The constructor sets the game and content fields and then calls Initialize and
            /// LoadContent itself, so the system is usable without being added to a game's
            /// component list.
            /// </summary>
            public Sparks(Game game, ContentManager content)
            {
                this.game = game;
                this.content = content;
                Initialize();
                LoadContent();
            }

            protected override void InitializeSettings(ParticleSettings settings)
            {
                settings.TextureName = "spark";
                settings.MaxParticles = 3;
                settings.Duration = TimeSpan.FromSeconds(1);
            }
        }

        [Fact]
        public void ParticlesAreAddedWhileSlotsAreFreeAndRetiredAfterTheirDuration()
        {
            byte[] png = new byte[24];
            png[19] = 8; png[23] = 8; // 8 x 8
            File.WriteAllBytes(Path.Combine(root, "spark.png"), png);
            Write("Effect/ParticleEffect.fx", "");
            Sparks sparks = new Sparks(game, content);

            // Five adds into three slots: the expected count of 3 means the two extra particles
            // are dropped, not queued.
            for (int i = 0; i < 5; i++)
                sparks.AddParticle(Vector3.Zero, Vector3.Up);
            Assert.Equal(3, sparks.ParticleCount);

            // After 0.5 s all three are younger than their 1 s duration; after another 0.6 s they
            // are 1.1 s old and must all be retired.
            sparks.Update(Step(0.5));
            Assert.Equal(3, sparks.ParticleCount);
            sparks.Update(Step(0.6));
            Assert.Equal(0, sparks.ParticleCount);

            // Slots freed by retiring are reused: a new particle lives through 0.9 s and is gone
            // after 0.9 + 0.2 = 1.1 s.
            sparks.AddParticle(Vector3.Zero, Vector3.Up);
            sparks.Update(Step(0.9));
            Assert.Equal(1, sparks.ParticleCount);
            sparks.Update(Step(0.2));
            Assert.Equal(0, sparks.ParticleCount);
        }

        static GameTime Step(double seconds)
        {
            TimeSpan step = TimeSpan.FromSeconds(seconds);
            // All four spans are set to the same step, so the elapsed and total times of the
            // GameTime are both the given seconds.
            return new GameTime(step, step, step, step);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(2)]
        [InlineData(6)]
        public void BlurWeightsSumToOne(int preset)
        {
            Write("Effect/BloomExtract.fx", "");
            Write("Effect/GaussianBlur.fx", "");
            Write("Effect/BloomCombine.fx", "");
            BloomEffect bloom = new BloomEffect(game);
            bloom.Initialize();
            bloom.LoadContent(content);
            bloom.SetBloomSetting(preset);

            // A horizontal pass: the x offset is one texel of a 400-pixel-wide target, the y
            // offset is 0.
            bloom.SetBlurEffectParameters(1 / 400f, 0);

            // Fifteen sample weights are read back from the blur effect. They must add up to 1 to
            // four decimal places, so the blur neither brightens nor darkens the image.
            float[] weights = bloom.gaussianBlurEffect.Parameters["SampleWeights"].GetValueSingleArray(15);
            float sum = 0;
            foreach (float weight in weights)
                sum += weight;
            Assert.Equal(1, sum, 4);
            Assert.True(weights[0] >= weights[1] && weights[1] >= weights[3]);
            // The combined result is expected to keep the 800-pixel width of the 800 by 600 source
            // texture.
            Assert.Equal(800, bloom.GenBloomResult(new SpriteBatch(game.GraphicsDevice),
                new ResolveTexture2D(game.GraphicsDevice, 800, 600, 1, SurfaceFormat.Color)).Width);
        }
    }
}
