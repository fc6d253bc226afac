/*
 * Rand returns 1 when Next(100), a value from 0 to 99, is at most percent. So Rand(0) still gives
 * 1 once in 100, and Rand(99) always gives 1.
 */
using System;
namespace SelleLor
{
    public class sellelor
    {
        private static Random RandomGen = new Random();
        public static int Rand(float percent)
        {
            if (RandomGen.Next(100) <= percent)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Computes 100 / total × value; for example, PercentOf(5, 20) returns 25.
        /// </summary>
        public static float PercentOf(float value, float total)
        {
            return 100 / total * value;
        }
    }
}
