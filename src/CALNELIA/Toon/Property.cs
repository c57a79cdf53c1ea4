using UnityEngine;
using System;

namespace CALNELIA.Toon
{
    /// <summary>
    /// Describes both a shader property and a corresponding setter for it.
    /// Also describes shader keyword(s) that should be set accordingly.
    /// </summary>
    /// <typeparam name="T">Type of the material property.</typeparam>
    /// <typeparam name="U">Type of the property drawer value.</typeparam>
    public abstract class Property<T, U> : Property<T>
    {
        /// <summary>
        /// Sets the target material property, where T should be supported by <see cref="UnityEngine.Material"/>.
        /// </summary>
        /// <param name="material">The target material.</param>
        /// <param name="valueM">Value for the material.</param>
        /// <param name="valueS">Value for the property drawer.</param>
        public abstract void SetValue(Material material, T valueM, U valueS);

        public Property(Uniform uniform, params string[] keywords) : base(uniform, keywords)
        {
        }
    }
}
