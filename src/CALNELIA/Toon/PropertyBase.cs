namespace CALNELIA.Toon
{
    /// <summary>
    /// Describes a shader uniform and the shader keyword(s) set with it.
    /// </summary>
    /// <typeparam name="T">Type of the material property.</typeparam>
    public abstract class Property<T>
    {
        public readonly Uniform uniform;
        public readonly string[] keywords;

        public Property(Uniform uniform, params string[] keywords)
        {
            this.uniform = uniform;
            this.keywords = keywords;
        }
    }
}
