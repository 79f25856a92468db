/*
 * Holds an audio cue together with a world position and a play flag; it starts at the origin and
 * not playing.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;

namespace House_Of_Cockroach.Sound
{
    public class Cue3D
    {
        public Cue Cue;
        public Vector3 position;
        public bool isPlay;
        public Cue3D()
        {
            position = Vector3.Zero;
            isPlay = false;
        }
     }
}
