using System;

namespace MonoRogue
{
	public static class Rand
	{
		static Random _random = new Random();

		public static void Initialize(uint seed)
		{
			_random = new Random((int)seed);
		}

		// one die of n sides: 1..n (1 when n is below 1)
		public static int Dice(int n)
		{
			if(n < 1)
				return 1;
			return _random.Next(n) + 1;
		}

		public static int Dice(int count, int sides)
		{
			int sum = 0;
			for(int i = 0; i < count; i++)
				sum += Dice(sides);
			return sum;
		}
	}
}
