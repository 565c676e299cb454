/*
 * Starts a new game, picking ConsoleInput2 under the Mono runtime and ConsoleInput elsewhere.
 */
namespace MonoRogue
{
	class MainClass
	{
		static void Main(string[] args)
		{
			if (System.Type.GetType("Mono.Runtime") != null)
				Game.Initiallize(new ConsoleDraw(), new ConsoleInput2());
			else
				Game.Initiallize(new ConsoleDraw(), new ConsoleInput());
			Game.NewGame();
		}

	}
}
