namespace MonoRogue
{
	class MainClass
	{
		static void Main(string[] args)
		{
			Game.Initiallize(new ConsoleDraw(), new ConsoleInput());
			Game.NewGame();
		}

	}
}
