namespace fernEngine.physics
{
    /// <summary>
    /// Effect techniques of the static models, by their names in the effect files; NONE keeps the
    /// technique the effect already has.
    /// </summary>
    public enum Technique
    {
        NONE,
        FormulaOfCockroach
    }
}
