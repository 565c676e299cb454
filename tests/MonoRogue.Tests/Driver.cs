using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace MonoRogue.Tests
{
	// Ends a scripted game when its keys run out.
	class EndOfScript : Exception { }

	// Console input that ends the game where its keys run out.
	class Script : StringReader
	{
		public Script(string keys) : base(keys) { }
		/// <summary>
		/// Throws at the end of the input instead of returning -1, so the game stops rather than
		/// waiting forever for a key.
		/// </summary>
		public override int Read()
		{
			int c = base.Read();
			if (c < 0)
				throw new EndOfScript();
			return c;
		}
		/// <summary>
		/// Likewise throws instead of returning null when no line is left.
		/// </summary>
		public override string ReadLine()
		{
			string line = base.ReadLine();
			if (line == null)
				throw new EndOfScript();
			return line;
		}
	}

	// Keys as ConsoleInput hands them on .NET, where Ctrl+Shift reaches the debug keys.
	class KeyScript : KeyInput
	{
		public Queue<ConsoleKeyInfo> Keys = new Queue<ConsoleKeyInfo>();

		public KeyScript Add(char c, ConsoleKey key, bool shift, bool control)
		{
			Keys.Enqueue(new ConsoleKeyInfo(c, key, shift, false, control));
			return this;
		}
		public override ConsoleKeyInfo InputChar()
		{
			if (Keys.Count == 0)
				throw new EndOfScript();
			return Keys.Dequeue();
		}
		public override string InputStr()
		{
			// This script holds no text answers, so any text prompt ends the game.
			throw new EndOfScript();
		}
	}

	/// <summary>
	/// Game, Console.Out and Console.In are static, so the tests sharing them must not run at once.
	/// </summary>
	[CollectionDefinition("Game", DisableParallelization = true)]
	public class GameCollection { }

	// Drives the game the way Main joins it: ConsoleDraw and ConsoleInput2 on the console.
	static class Driver
	{
		public static StringWriter Screen;

		// each run of the program starts with no game behind it
		static void Fresh()
		{
			// Clears the previous test's game so it cannot leak into this one.
			typeof(Game).GetProperty("NextWorker").SetValue(null, null);
			typeof(Game).GetProperty("Player").SetValue(null, null);
		}

		public static void Start(int seed, string keys, KeyInput input)
		{
			Fresh();
			Screen = new StringWriter();
			Console.SetOut(Screen);
			Console.SetIn(new Script(keys));
			Game.Initiallize(new ConsoleDraw(), input);
			// Seeded before NewGame, so the same seed and keys replay the same game.
			Rand.Initialize((uint)seed);
			MonsterData.Initiallize();
			try
			{
				// Running out of keys is the normal way a scripted game ends.
				Game.NewGame();
			}
			catch (EndOfScript)
			{
			}
		}

		public static void Start(int seed, string keys)
		{
			Start(seed, keys, new ConsoleInput2());
		}

		// a new game whose opening messages are read, waiting at the first command
		public static Player Start(int seed)
		{
			Start(seed, "hero\n    ");
			return Game.Player;
		}

		// runs the program's Main on a script, from the name prompt to its end
		public static string Main(string keys)
		{
			Fresh();
			Screen = new StringWriter();
			Console.SetOut(Screen);
			Console.SetIn(new Script(keys));
			// Exceptions thrown through Invoke arrive wrapped in TargetInvocationException, so
			// this script must reach the program's own end rather than run out of keys.
			typeof(MainClass).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
			return Screen.ToString();
		}

		public static Level Level
		{
			get { return Game.CurrentDungeon.CurrentLevel; }
		}

		public static IEnumerable<Floor> Floors
		{
			get { return Level.FloorList.SelectMany(list => list); }
		}

		public static int Monsters
		{
			get { return Floors.Count(f => f.Creature is Monster); }
		}

		public static Floor At(int dx, int dy)
		{
			return Level.Floor(Game.Player.X + dx, Game.Player.Y + dy);
		}

		// a new game with no monster on its floor and a walled, bare 13x5 room around the player at (37,10)
		public static Player Arena(int seed, KeyInput input = null)
		{
			// The box spans 30..44 by 7..13; without its walls that leaves 13x5 floor, 31..43 by
			// 8..12, with (37,10) at its centre.
			Start(seed, "hero\n    ", input ?? new ConsoleInput2());
			Player player = Game.Player;
			foreach (Floor floor in Floors.ToList())
			{
				Creature creature = floor.Creature;
				if (creature is Monster)
				{
					floor.Remove(creature);
					// Taken off the game as well as the floor, so the monster gets no further
					// turns.
					Game.Remove(creature);
				}
			}
			for (int x = 30; x <= 44; x++)
			{
				for (int y = 7; y <= 13; y++)
				{
					Floor floor = Level.Floor(x, y);
					bool wall = x == 30 || x == 44 || y == 7 || y == 13;
					floor.ChangeTerrain(Terrain.Create(wall ? TerrainType.Wall_Nodir : TerrainType.NormalFloor));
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
			// Runs last, once the creature stands on its new floor.
			creature.SetPosition();
		}

		public static Monster Spawn(string name, int dx, int dy)
		{
			return Monster.Create(Level, At(dx, dy), name);
		}

		// gives the player an item and returns its letter in the lists that hold it
		public static char Give(Item item)
		{
			Player player = Game.Player;
			player.Inventory.Add(item);
			player.Inventory.Sort();
			// The letter is read after Sort, since sorting can move the item; index 0 is 'a'.
			return (char)('a' + player.Inventory.IndexOf(item));
		}

		public static string Keys(string keys)
		{
			Console.SetIn(new Script(keys));
			return Run();
		}

		// lets the game run on until the keys run out; returns what it drew meanwhile
		public static string Run()
		{
			// Cleared so that the returned text holds only this run's drawing.
			Screen.GetStringBuilder().Clear();
			// Hands the first turn to the player.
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
