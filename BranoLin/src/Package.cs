namespace BranoLin
{
    public class Package
    {
        public bool key0;
        public bool key1;
        public float value0;
        public float value1;
        /// <summary>
        /// Shared by every package and saved by BranoLinArc.
        /// </summary>
        public static float zero0 = 0f;
        public static float zero1 = 0f;
        public static bool zeroRequested0 = false;
        public static bool zeroRequested1 = false;
    }
}
