namespace TORRATOR
{
    /// <summary>
    /// One shared System.Random for the whole game.
    /// </summary>
    public static class Random
    {
        static System.Random _Random = new System.Random();

        public static int Next(int maxValue)
        {
            return _Random.Next(maxValue);
        }
    }
}
