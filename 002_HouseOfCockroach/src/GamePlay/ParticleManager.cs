/*
 * Turns queued world positions into particle bursts and keeps the particle emitters updated and
 * drawn. At construction it loads two data assets and builds five emitter arrays, one
 * CustomEffect01 per detail entry of group entries 1 to 5 of the group data. Gameplay code calls
 * the EnQueue methods with hit positions. Each Update first turns a capped number of those
 * positions into bursts, bombs first, then shot hits, then reflects, and then updates every
 * emitter. Draw passes the camera's view and projection to each emitter before drawing it, and
 * successive shot hits rotate through three emitter sets.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using fernEngine.camera;
using House_Of_Cockroach.GamePlay.Particle;
using HOCData.ShareData.Particle;

namespace House_Of_Cockroach.GamePlay
{
    public class ParticleManager
    {

        Game game;
        ContentManager gamePlayContent;

        /// <summary>
        /// Flat list of named particle definitions; entries are looked up by name when the emitters
        /// are built.
        /// </summary>
        public ParticleDateCollector particleDatas;
        public ParticleGroupDataCollector particleGroupDatas;
        /// <summary>
        /// Each array has one emitter per detail entry of its group, so emitter i pairs with
        /// particleDetail[i] when particles are added: shotHit01, shotHit02 and shotHit03 use group
        /// entries 2, 3 and 4, reflect uses entry 1 and bomb uses entry 5.
        /// </summary>
        public CustomEffect01[] shotHit01, shotHit02, shotHit03, reflect, bomb;

        /// <summary>
        /// Pending burst positions; they wait here until UpdateAddParticle spends its per-frame
        /// budget on them.
        /// </summary>
        public Queue<Vector3> shotHit01Queue, reflectQueue, bombQueue;
        /// <summary>
        /// Scratch vector reused for every emitted particle; it is overwritten from the detail data
        /// before each AddParticle call.
        /// </summary>
        private Vector3 velocity;
        /// <summary>
        /// Loop counters kept as fields and shared between methods: InitData and the Add methods
        /// use i for the outer loop and j for the inner, and GetParticleDataByName also uses j, so
        /// a loop over j must not call another method that loops over j.
        /// </summary>
        int i, j, updateI, drawI;
        /// <summary>
        /// Picks which of the three shot-hit sets the next shot hit uses; it stays in the range 0
        /// to 2.
        /// </summary>
        private short indexBlood;
        private Vector3 position;
        /// <summary>
        /// Remaining burst budget for the current frame, reset to 15 on each Update.
        /// </summary>
        private short roundAddParticle;

        public ParticleManager(Game game, ContentManager gamePlayContent)
        {
            this.game = game;
            this.gamePlayContent = gamePlayContent;

            i = 0;
            j = 0;
            updateI = 0;
            indexBlood = 0;
            // Data is loaded and every emitter is built right away, so the content manager must be
            // able to supply both data assets when this object is constructed.
            InitData();
        }

        private void InitData()
        {

            #region load Data

            // Both assets must be loaded before any emitter is built, because each emitter is
            // created from their entries.
            particleDatas = gamePlayContent.Load<ParticleDateCollector>("Data\\paricleData");
            particleGroupDatas = gamePlayContent.Load<ParticleGroupDataCollector>("Data\\paricleGroupData");
            velocity = Vector3.Zero;
            #endregion

            #region Init Particle
            //shotHit01
            shotHit01 = new CustomEffect01[particleGroupDatas.particleList[2].particleDetail.Length];
            // One emitter per detail entry of group 2; the detail's name selects the particle
            // definition the emitter is built from.
            for (i = 0; i < particleGroupDatas.particleList[2].particleDetail.Length; i++)
            {
                shotHit01[i] = new CustomEffect01(game, gamePlayContent
                     , GetParticleDataByName(particleGroupDatas.particleList[2].particleDetail[i].name));
            }
            //shotHit02
            shotHit02 = new CustomEffect01[particleGroupDatas.particleList[3].particleDetail.Length];
            for (i = 0; i < particleGroupDatas.particleList[3].particleDetail.Length; i++)
            {
                shotHit02[i] = new CustomEffect01(game, gamePlayContent
                     , GetParticleDataByName(particleGroupDatas.particleList[3].particleDetail[i].name));
            }
            //shotHit03
            shotHit03 = new CustomEffect01[particleGroupDatas.particleList[4].particleDetail.Length];
            for (i = 0; i < particleGroupDatas.particleList[4].particleDetail.Length; i++)
            {
                shotHit03[i] = new CustomEffect01(game, gamePlayContent
                     , GetParticleDataByName(particleGroupDatas.particleList[4].particleDetail[i].name));
            }
            //reflect
            reflect = new CustomEffect01[particleGroupDatas.particleList[1].particleDetail.Length];
            for (i = 0; i < particleGroupDatas.particleList[1].particleDetail.Length; i++)
            {
                reflect[i] = new CustomEffect01(game, gamePlayContent
                     , GetParticleDataByName(particleGroupDatas.particleList[1].particleDetail[i].name));
            }
            //bomb
            bomb = new CustomEffect01[particleGroupDatas.particleList[5].particleDetail.Length];
            for (i = 0; i < particleGroupDatas.particleList[5].particleDetail.Length; i++)
            {
                bomb[i] = new CustomEffect01(game, gamePlayContent
                     , GetParticleDataByName(particleGroupDatas.particleList[5].particleDetail[i].name));
            }

            // The queues start empty; positions queued before the first Update are emitted during
            // that Update.
            shotHit01Queue = new Queue<Vector3>();
            reflectQueue = new Queue<Vector3>();
            bombQueue = new Queue<Vector3>();
            #endregion
        }

        /// <summary>
        /// Scans every definition and keeps the last one whose name matches; if nothing matches, it
        /// returns the first definition instead of failing. An empty definition list throws on the
        /// first line. Example: with names [spark, dust, spark], asking for spark returns index 2.
        /// </summary>
        private ParticleData GetParticleDataByName(string name)
        {
            ParticleData dataTmp = particleDatas.particleData[0];
            for (j = 0; j < particleDatas.particleData.Length; j++)
            {
                if (particleDatas.particleData[j].name == name)
                    dataTmp = particleDatas.particleData[j];
            }
            return dataTmp;
        }

        /// <summary>
        /// Only records the position; the burst is emitted during a later Update, once the budget
        /// allows.
        /// </summary>
        public void EnQueueShoot1(Vector3 pos)
        {
            shotHit01Queue.Enqueue(pos);
        }

        public void EnQueueReflect(Vector3 pos)
        {
            reflectQueue.Enqueue(pos);
        }

        public void EnQueueBomb(Vector3 pos)
        {
            bombQueue.Enqueue(pos);
        }

        /// <summary>
        /// Emits at most 15 bursts per call, draining bombs first, then shot hits, then reflects;
        /// whatever is left stays queued for later frames. Example: with 10 bombs and 8 shot hits
        /// queued, all 10 bombs and 5 shot hits are emitted, and 3 shot hits wait for the next
        /// call.
        /// </summary>
        private void UpdateAddParticle(GameTime gameTime)
        {
            roundAddParticle = 15;
            while (bombQueue.Count > 0)
            {
                position = bombQueue.Dequeue();
                AddBomb(position);
                roundAddParticle--;
                // Returning here, rather than breaking out of this loop, also keeps the later
                // queues from emitting once the budget is spent.
                if (roundAddParticle == 0)
                    return;
            }
            while (shotHit01Queue.Count > 0)
            {
                position = shotHit01Queue.Dequeue();
                AddshotHit01(position);
                roundAddParticle--;
                if (roundAddParticle == 0)
                    return;
            }
            while (reflectQueue.Count > 0)
            {
                position = reflectQueue.Dequeue();
                AddReflect(position);
                roundAddParticle--;
                if (roundAddParticle == 0)
                    return;
            }

        }


        /// <summary>
        /// Queued bursts are added first; then every emitter is updated every frame, whether or not
        /// it has particles, in the order shotHit01, shotHit02, shotHit03, reflect, bomb.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            UpdateAddParticle(gameTime);

            for (updateI = 0; updateI < shotHit01.Length; updateI++)
            {
                shotHit01[updateI].Update(gameTime);
            }

            for (updateI = 0; updateI < shotHit02.Length; updateI++)
            {
                shotHit02[updateI].Update(gameTime);
            }

            for (updateI = 0; updateI < shotHit03.Length; updateI++)
            {
                shotHit03[updateI].Update(gameTime);
            }

            for (updateI = 0; updateI < reflect.Length; updateI++)
            {
                reflect[updateI].Update(gameTime);
            }

            for (updateI = 0; updateI < bomb.Length; updateI++)
            {
                bomb[updateI].Update(gameTime);
            }

        }

        /// <summary>
        /// For each reflect emitter, adds that detail's particleRound particles at the same
        /// position, all with that detail's fixed velocity. Example: a detail with particleRound 4
        /// adds four particles with identical velocity to its emitter for each burst.
        /// </summary>
        private void AddReflect(Vector3 position)
        {
            for (i = 0; i < reflect.Length; i++)
            {
                ParticleGroupDetail detail = particleGroupDatas.particleList[1].particleDetail[i];
                for (j = 0; j < detail.particleRound; j++)
                {
                    velocity.X = detail.velocityX;
                    velocity.Y = detail.velocityY;
                    velocity.Z = detail.velocityZ;

                    reflect[i].AddParticle(position, velocity);
                }
            }
        }

        /// <summary>
        /// Same pattern as AddReflect, driven by group entry 5 for the bomb emitters.
        /// </summary>
        private void AddBomb(Vector3 position)
        {
            for (i = 0; i < bomb.Length; i++)
            {
                ParticleGroupDetail detail = particleGroupDatas.particleList[5].particleDetail[i];
                for (j = 0; j < detail.particleRound; j++)
                {
                    velocity.X = detail.velocityX;
                    velocity.Y = detail.velocityY;
                    velocity.Z = detail.velocityZ;

                    bomb[i].AddParticle(position, velocity);
                }
            }
        }

        /// <summary>
        /// Each call uses just one of the three shot-hit sets, chosen by indexBlood, and then moves
        /// indexBlood on. Example: four calls in a row use shotHit01, shotHit02, shotHit03 and then
        /// shotHit01 again.
        /// </summary>
        private void AddshotHit01(Vector3 position)
        {
            ParticleGroupDetail particle;
            if (indexBlood == 0)
            {
                for (i = 0; i < shotHit01.Length; i++)
                {
                    particle = particleGroupDatas.particleList[2].particleDetail[i];
                    for (j = 0; j < particle.particleRound; j++)
                    {
                        velocity.X = particle.velocityX;
                        velocity.Y = particle.velocityY;
                        velocity.Z = particle.velocityZ;

                        shotHit01[i].AddParticle(position, velocity);
                    }
                }
            }
            else if (indexBlood == 1)
            {
                for (i = 0; i < shotHit02.Length; i++)
                {
                    particle = particleGroupDatas.particleList[3].particleDetail[i];
                    for (j = 0; j < particle.particleRound; j++)
                    {
                        velocity.X = particle.velocityX;
                        velocity.Y = particle.velocityY;
                        velocity.Z = particle.velocityZ;

                        shotHit02[i].AddParticle(position, velocity);
                    }
                }
            }
            else if (indexBlood == 2)
            {
                for (i = 0; i < shotHit03.Length; i++)
                {
                    particle = particleGroupDatas.particleList[4].particleDetail[i]; ;
                    for (j = 0; j < particle.particleRound; j++)
                    {
                        velocity.X = particle.velocityX;
                        velocity.Y = particle.velocityY;
                        velocity.Z = particle.velocityZ;

                        shotHit03[i].AddParticle(position, velocity);
                    }

                }
            }
            // Wraps 2 back to 0, so the rotation repeats.
            indexBlood = (short)((indexBlood + 1) % 3);
        }


        /// <summary>
        /// The camera matrices are set on each emitter just before its own Draw call, so each
        /// emitter draws with the current frame's view and projection.
        /// </summary>
        public void Draw(Camera camera, GameTime gameTime)
        {
            for (drawI = 0; drawI < shotHit01.Length; drawI++)
            {
                shotHit01[drawI].SetCamera(camera.view, camera.projection);
                shotHit01[drawI].Draw(gameTime);
            }
            for (drawI = 0; drawI < shotHit02.Length; drawI++)
            {
                shotHit02[drawI].SetCamera(camera.view, camera.projection);
                shotHit02[drawI].Draw(gameTime);
            }
            for (drawI = 0; drawI < shotHit03.Length; drawI++)
            {
                shotHit03[drawI].SetCamera(camera.view, camera.projection);
                shotHit03[drawI].Draw(gameTime);
            }
            for (drawI = 0; drawI < reflect.Length; drawI++)
            {
                reflect[drawI].SetCamera(camera.view, camera.projection);
                reflect[drawI].Draw(gameTime);
            }
            for (drawI = 0; drawI < bomb.Length; drawI++)
            {
                bomb[drawI].SetCamera(camera.view, camera.projection);
                bomb[drawI].Draw(gameTime);
            }
        }


    }
}
