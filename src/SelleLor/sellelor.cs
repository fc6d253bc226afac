using System;
namespace SelleLor
{
    public class sellelor
    {
        private static Random RandomGen = new Random();
        public static int Rand(float percent)
        {
            int num = RandomGen.Next(100);
            if (num <= percent)
            {
                return 1;
            }
            return 0;
        }

        public static float PercentOf(float value, float total)
        {
            return 100 / total * value;
        }
    }
}
