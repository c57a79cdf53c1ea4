namespace CALNELIA.Toon
{
    /// <summary>
    /// Names one shader uniform.
    /// </summary>
    public class Uniform
    {
        public readonly string name;

        public Uniform(string name)
        {
            this.name = name;
        }
    }
}
