/*
 * Four difficulty levels numbered 1 to 4; default 0 names none.
 */
namespace House_Of_Cockroach.Screen
{
    public enum LevelDifficult : short
    {
        easy = (short)1,
        normal,
        hard,
        extra_hard
    }
}
