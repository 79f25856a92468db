namespace House_Of_Cockroach.Screen
{
    /// <summary>
    /// The values of Game1.gameCurState, one per screen. ScreenManager switches on them, so they
    /// are constants.
    /// </summary>
    public static class GameState
    {
        public const int LogoScreen = 1;
        public const int PressStartScreen = 2;
        public const int MainMenuScreen = 3;
        public const int LevelScreen = 4;
        public const int PlayerSelectScreen = 5;
        public const int GamePlayScreen = 6;
        public const int OptionScreen = 7;
        public const int CreditScreen = 8;
    }
}
