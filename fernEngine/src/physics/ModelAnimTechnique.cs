namespace fernEngine.physics
{
    /// <summary>
    /// Effect techniques of the skinned models, by their names in the effect files.
    /// </summary>
    public enum ModelAnimTechnique
    {
        Basic
    }
}
