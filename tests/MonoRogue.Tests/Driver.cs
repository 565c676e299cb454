using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace MonoRogue.Tests
{
	// Ends a scripted game when its keys run out.
	class EndOfScript : Exception { }

	class Script : StringReader
	{
		public Script(string keys) : base(keys) { }
		public override int Read()
		{
			int c = base.Read();
			if (c < 0)
				throw new EndOfScript();
			return c;
		}
		public override string ReadLine()
		{
			string line = base.ReadLine();
			if (line == null)
				throw new EndOfScript();
			return line;
		}
	}

	[CollectionDefinition("Game", DisableParallelization = true)]
	public class GameCollection { }

	// Drives the game the way Main joins it: ConsoleDraw and ConsoleInput2 on the console.
	static class Driver
	{
		public static StringWriter Screen;

		public static void Start(int seed, string keys)
		{
			Screen = new StringWriter();
			Console.SetOut(Screen);
			Console.SetIn(new Script(keys));
			Game.Initiallize(new ConsoleDraw(), new ConsoleInput2());
			MonsterData.Initiallize();
			Rand.Initialize((uint)seed);
			try
			{
				Game.NewGame();
			}
			catch (EndOfScript)
			{
			}
		}

		// a new game whose opening messages are read, waiting at the first command
		public static Player Start(int seed)
		{
			Start(seed, "hero\n    ");
			return Game.Player;
		}

		public static Level Level
		{
			get { return Game.CurrentDungeon.CurrentLevel; }
		}

		public static IEnumerable<Floor> Floors
		{
			get { return Level.FloorList.SelectMany(list => list); }
		}

		public static Floor At(int dx, int dy)
		{
			return Level.Floor(Game.Player.X + dx, Game.Player.Y + dy);
		}

		// a new game with no monster on its floor and a bare 15x5 room around the player at (37,10)
		public static Player Arena(int seed)
		{
			Player player = Start(seed);
			foreach (Floor floor in Floors.ToList())
			{
				Creature creature = floor.Creature;
				if (creature is Monster)
				{
					floor.Remove(creature);
					Game.Remove(creature);
				}
			}
			for (int x = 30; x <= 44; x++)
			{
				for (int y = 8; y <= 12; y++)
				{
					Floor floor = Level.Floor(x, y);
					floor.ChangeTerrain(Terrain.Create(TerrainType.NormalFloor));
					foreach (Item item in floor.ItemStack)
						floor.Remove(item);
				}
			}
			MoveTo(player, Level.Floor(37, 10));
			return player;
		}

		public static void MoveTo(Creature creature, Floor floor)
		{
			creature.UnderFoot.Remove(creature);
			floor.Add(creature);
			creature.SetPosition();
		}

		public static Monster Spawn(string name, int dx, int dy)
		{
			return Monster.Create(Level, At(dx, dy), name);
		}

		public static string Keys(string keys)
		{
			Screen.GetStringBuilder().Clear();
			Console.SetIn(new Script(keys));
			Game.SetTurn(0, Game.Player);
			try
			{
				Game.Run();
			}
			catch (EndOfScript)
			{
			}
			return Screen.ToString();
		}
	}
}
