using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace MonoRogue.Tests
{
	[Collection("Game")]
	public class JobTests
	{
		[Fact]
		public void NewGameAsksANameAndBuildsTheFirstFloor()
		{
			Driver.Start(1, "\n  \nabcdefghijklmnopqrstuvwxyz\n    ");
			Player player = Game.Player;
			Level level = Driver.Level;

			Assert.Equal("abcdefghijklmnop", player.Name);
			Assert.Equal(1, level.Depth);
			Assert.Same(level.UpStair, player.UnderFoot);
			Assert.Equal(TerrainType.DownStair, level.DownStair.Terrain.Type);
			Assert.Contains(Driver.Floors, f => f.Terrain.IsDoor);
			Assert.Contains(Driver.Floors, f => f.HasItem);
			Assert.Contains(Driver.Floors, f => f.Creature is Monster);
			// rooms and corridors join the up stairs to the down stairs through doors
			var seen = new HashSet<Floor> { level.UpStair };
			var todo = new Queue<Floor>(seen);
			while (todo.Count > 0)
			{
				Floor f = todo.Dequeue();
				foreach (Direction dir in Enum.GetValues(typeof(Direction)))
				{
					Floor next = Utility.NextFloor(dir, f.P, level);
					if ((next.Terrain.StepIn() || next.Terrain.IsDoor) && seen.Add(next))
						todo.Enqueue(next);
				}
			}
			Assert.Contains(level.DownStair, seen);
			string screen = Driver.Screen.ToString();
			Assert.Contains("Welcome abcdefghijklmnop!", screen);
			Assert.Contains("1F Level 1 exp:0 $:0 HP:", screen);
		}

		[Fact]
		public void MoveRunAndStop()
		{
			Player player = Driver.Arena(2);
			Driver.Keys("l");
			Assert.Equal(38, player.X);
			Driver.Keys("7");
			Assert.Equal(new[] { 37, 9 }, new[] { player.X, player.Y });
			Driver.Level.Floor(33, 9).ChangeTerrain(Terrain.Create(TerrainType.Door_Horizon));
			Driver.Keys("H");
			Assert.Equal(34, player.X);
			Driver.Keys("J");
			Assert.Equal(12, player.Y);
		}

		[Fact]
		public void AttackKillsAndGainsALevel()
		{
			Player player = Driver.Arena(3);
			Monster rat = Driver.Spawn("sewer rat", 1, 0);
			rat.Status[CreatureStatus.CurrentDodging] = 0;
			rat.Status[CreatureStatus.CurrentHP] = 0;
			player.Status[CreatureStatus.Experience] = 9;
			string screen = Driver.Keys("l ");
			Assert.False(Driver.At(1, 0).HasCreature);
			Assert.Contains("sewer rat is dead", screen);
			Assert.Equal(2, player.Status[CreatureStatus.Level]);
			Assert.Contains("hero is now Level 2!", screen);
		}

		[Fact]
		public void MonsterWalksUpAndAttacks()
		{
			Player player = Driver.Arena(4);
			Monster jackal = Driver.Spawn("jackal", 4, 0);
			string screen = Driver.Keys(".........");
			Assert.Equal(player.X + 1, jackal.X);
			Assert.Matches("jackal (attacks|miss) hero", screen);
		}
	}
}
