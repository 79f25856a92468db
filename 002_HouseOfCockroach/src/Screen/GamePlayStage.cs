/*
 * Gameplay screen stages numbered 1 to 15 as shorts, so the default value 0 matches no stage.
 */
namespace House_Of_Cockroach.Screen
{
    public enum GamePlayStage : short
    {
        play = (short)1,
        playToPause,
        pause,
        returnToGame,
        showPopUp,
        hidePopUp,
        showController,
        hideController,
        playToFinish,
        finish,
        saveToContinue,
        saveToRestart,
        showCList,
        hideCList,
        trial,
    }
}
