// Stand-in for XNA 3.1 rendering: nothing is drawn, each frame's draws are recorded as text lines.
// Lines: "sprite NAME pos=(x,y) src=(x,y,w,h) scale=s alpha=a", "text "TEXT" pos=(x,y)",
// "mesh MODEL tech=TECHNIQUE" (one per mesh part drawn). "show" prints the last finished frame.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Microsoft.Xna.Framework.Graphics
{
    internal static class DrawRecord
    {
        static readonly object sync = new object();
        static List<string> frame = new List<string>();
        static List<string> lastFrame = new List<string>();

        /// <summary>The effect between its Begin and End, whose technique a mesh draw records.</summary>
        internal static Effect activeEffect;

        internal static void Add(string line)
        {
            lock (sync)
            {
                frame.Add(line);
            }
        }

        internal static void EndFrame()
        {
            lock (sync)
            {
                lastFrame = frame;
                frame = new List<string>();
            }
        }

        internal static void Show()
        {
            lock (sync)
            {
                foreach (string line in lastFrame)
                    Console.WriteLine(line);
            }
        }

        internal static string Number(float value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        internal static void AddSprite(Texture2D texture, float x, float y, Rectangle source, float scale, byte alpha)
        {
            Add("sprite " + texture.Name + " pos=(" + Number(x) + "," + Number(y) + ") src=(" + source.X + "," + source.Y + ","
                + source.Width + "," + source.Height + ") scale=" + Number(scale) + " alpha=" + alpha);
        }

        internal static void AddMesh(string modelName, Effect effect)
        {
            Add("mesh " + modelName + " tech=" + (effect == null ? "none" : effect.CurrentTechnique.Name));
        }
    }
}
