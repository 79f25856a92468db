// Stand-in for XNA 3.1: Effect and its parameters, techniques and passes.
// A placeholder effect declares nothing: a parameter or technique is made when first asked for
// by name, SetValue keeps the value, and every technique has one pass.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.Graphics
{
    public class Effect
    {
        #region Fields
        EffectParameterCollection parameters = new EffectParameterCollection();
        EffectTechniqueCollection techniques = new EffectTechniqueCollection();
        EffectTechnique currentTechnique;
        #endregion

        internal Effect()
        {
            // Starts on a technique named Default, made on the spot; XNA starts on the first
            // technique the compiled effect declares.
            currentTechnique = techniques["Default"];
        }

        public EffectParameterCollection Parameters { get { return parameters; } }
        public EffectTechniqueCollection Techniques { get { return techniques; } }
        public EffectTechnique CurrentTechnique { get { return currentTechnique; } set { currentTechnique = value; } }

        /// <summary>From Begin to End, mesh draws record this effect's current technique.</summary>
        public void Begin()
        {
            DrawRecord.activeEffect = this;
        }

        public void End()
        {
            DrawRecord.activeEffect = null;
        }
    }

    #region Parameters
    public class EffectParameterCollection
    {
        Dictionary<string, EffectParameter> parameters = new Dictionary<string, EffectParameter>();

        internal EffectParameterCollection() { }

        public EffectParameter this[string name]
        {
            get
            {
                EffectParameter parameter;
                // An unknown name makes and keeps a new parameter here, where XNA returns null.
                if (!parameters.TryGetValue(name, out parameter))
                {
                    parameter = new EffectParameter();
                    parameters[name] = parameter;
                }
                return parameter;
            }
        }
    }

    /// <summary>Keeps the last value set.</summary>
    public class EffectParameter
    {
        object value;

        internal EffectParameter() { }

        public void SetValue(float value) { this.value = value; }
        public void SetValue(float[] value) { this.value = value; }
        public void SetValue(Vector2[] value) { this.value = value; }
        public void SetValue(Vector3 value) { this.value = value; }
        public void SetValue(Vector4 value) { this.value = value; }
        public void SetValue(Matrix value) { this.value = value; }
        public void SetValue(Matrix[] value) { this.value = value; }
        public void SetValue(Texture value) { this.value = value; }

        /// <summary>The first count floats of the array last set.</summary>
        public float[] GetValueSingleArray(int count)
        {
            float[] result = new float[count];
            Array.Copy((float[])value, result, count);
            return result;
        }
    }
    #endregion

    #region Techniques and passes
    public class EffectTechniqueCollection
    {
        Dictionary<string, EffectTechnique> techniques = new Dictionary<string, EffectTechnique>();

        internal EffectTechniqueCollection() { }

        public EffectTechnique this[string name]
        {
            get
            {
                EffectTechnique technique;
                // An unknown name makes a new technique here, where XNA returns null.
                if (!techniques.TryGetValue(name, out technique))
                {
                    technique = new EffectTechnique(name);
                    techniques[name] = technique;
                }
                return technique;
            }
        }
    }

    public class EffectTechnique
    {
        string name;
        EffectPassCollection passes = new EffectPassCollection();

        internal EffectTechnique(string name)
        {
            this.name = name;
        }

        public string Name { get { return name; } }
        public EffectPassCollection Passes { get { return passes; } }
    }

    public sealed class EffectPassCollection : ReadOnlyCollection<EffectPass>
    {
        internal EffectPassCollection()
            : base(new EffectPass[] { new EffectPass() })
        {
        }
    }

    public class EffectPass
    {
        internal EffectPass() { }

        /// <summary>
        /// Empty: a real XNA pass applies its states and shaders to the device here.
        /// </summary>
        public void Begin() { }

        public void End() { }
    }
    #endregion
}
