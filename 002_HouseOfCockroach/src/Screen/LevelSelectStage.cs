/*
 * Level select stages numbered 1 to 4; default 0 names none.
 */
namespace House_Of_Cockroach.Screen
{
    public enum LevelSelectStage : short
    {
        norMal = (short)1,
        showPopUp,
        changeStage,
        hidePopUp
    }
}
