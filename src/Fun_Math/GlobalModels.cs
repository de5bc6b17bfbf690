namespace Fun_Math
{
    /// <summary>
    /// What the pages share: the model of the game screen created last, the one on show.
    /// </summary>
    public static class GlobalModels
    {
        public static GameModel GameModel { get; set; }
    }
}
