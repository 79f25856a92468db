/*
 * Draws a sky model by pushing the caller's view and projection matrices and the stored texture
 * into every effect of every mesh before drawing that mesh.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace HOCData
{
    public class Sky
    {
        public Model Model;
        public Texture Texture;

        public void Draw(Matrix view, Matrix projection)
        {
            foreach (ModelMesh mesh in Model.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    effect.Parameters["View"].SetValue(view);
                    effect.Parameters["Projection"].SetValue(projection);
                    effect.Parameters["Texture"].SetValue(Texture);
                }
                // SaveState asks XNA to restore the render state after this mesh draws.
                mesh.Draw(SaveStateMode.SaveState);
            }
                
        }
    }
}
