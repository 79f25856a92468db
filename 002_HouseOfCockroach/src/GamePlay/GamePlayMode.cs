/*
 * Gameplay modes numbered 1 to 3, so the default 0 names none.
 */
namespace House_Of_Cockroach.GamePlay
{
    public enum GamePlayMode : short
    {
        single = (short)1,
        coop,
        vs
    }
}
