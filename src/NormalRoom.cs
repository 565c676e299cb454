/*
 * Generates a rectangular room with a wall border around a floor interior. It then scatters items,
 * traps and monsters over the interior cells, leaving the border untouched. Each placement is an
 * independent roll per cell, and the odds grow with level depth. CreateDoor cuts a door into the
 * chosen wall.
 */
using System;

namespace MonoRogue
{
	public class NormalRoom : Room
	{
		public NormalRoom(Level level, int top, int left, int height, int width)
			: base(level, top, left, height, width) { }

		protected override bool CreateItems()
		{
			for (int i = this.Left + 1; i < this.Left + this.Width - 1; i++)
			{
				for (int j = this.Top + 1; j < this.Top + this.Height - 1; j++)
				{
					// The threshold grows with depth: at depth 5 a roll of at most 40 places an
					// item. The roll reads Game.CurrentDungeon's level, not this.Level.
					if (Rand.Dice(1000) <= 30 + Game.CurrentDungeon.CurrentLevel.Depth * 2)
					{
						this.Level.Floor(i, j).Add(Item.CreateRandomItem());
						int num = Rand.Dice(10000);
						// A further, rarer roll hides a trap under the item just placed.
						if (num < 20)
							this.Level.Floor(i, j).ChangeTerrain(new Trap(0, TrapType.Trap_Random));
					}
				}
			}
			return true;
		}

		protected override bool CreateMonsters()
		{
			for (int i = this.Left + 1; i < this.Left + this.Width - 1; i++)
			{
				for (int j = this.Top + 1; j < this.Top + this.Height - 1; j++)
				{
					if (Rand.Dice(666) <= this.Level.Depth + 27)
					{
						Floor floor = this.Level.Floor(i, j);
						// Occupied cells and cells that are no longer normal floor, such as traps,
						// are skipped, so monsters only appear on plain floor.
						if (floor.HasCreature || floor.Terrain.Type != TerrainType.NormalFloor)
							continue;

						Monster.Create(this.Level, this.Level.Floor(i, j));
					}
				}
			}
			return true;
		}

		protected override bool CreateTraps()
		{
			for (int i = this.Left + 1; i < this.Left + this.Width - 1; i++)
			{
				for (int j = this.Top + 1; j < this.Top + this.Height - 1; j++)
				{
					Floor floor = this.Level.Floor(i, j);
					// Only plain floor can become a trap, so an existing trap or wall is never
					// replaced.
					if ((Rand.Dice(666) <= this.Level.Depth + 5) && floor.Terrain.Type == TerrainType.NormalFloor)
						floor.ChangeTerrain(new Trap(0, TrapType.Trap_Random));
				}
			}
			return true;
		}

		/// <summary>
		/// Outer rows and columns become walls and everything else becomes floor. Every cell, walls
		/// included, is added to FloorList.
		/// </summary>
		protected override bool CreateRoom()
		{
			for (int i = this.Left; i < this.Left + this.Width; i++)
			{
				for (int j = this.Top; j < this.Top + this.Height; j++)
				{
					if (j == this.Top || j == this.Top + this.Height - 1)
						this.Level.Floor(i, j).ChangeTerrain(Terrain.Create(TerrainType.Wall_Nodir));
					else if (i == this.Left || i == this.Left + this.Width - 1)
						this.Level.Floor(i, j).ChangeTerrain(Terrain.Create(TerrainType.Wall_Nodir));
					else
						this.Level.Floor(i, j).ChangeTerrain(Terrain.Create(TerrainType.NormalFloor));

					FloorList.Add(this.Level.Floor(i, j));
				}
			}
			return true;
		}

		public override Floor CreateDoor(Direction dir)
		{
			int left = 0;
			int top = 0;
			// Up and Down doors sit in the top or bottom wall and are horizontal. Left and Right
			// doors sit in a side wall and are vertical. The position is offset from the corner by
			// a Rand.Dice roll over the interior length.
			TerrainType type = TerrainType.Door_Horizon;
			switch (dir)
			{
				case Direction.Up:
					left = this.Left + Rand.Dice(this.Width - 2);
					top = this.Top;
					type = TerrainType.Door_Horizon;
					break;

				case Direction.Down:
					left = this.Left + Rand.Dice(this.Width - 2);
					top = this.Top + this.Height - 1;
					type = TerrainType.Door_Horizon;
					break;

				case Direction.Left:
					left = this.Left;
					top = this.Top + Rand.Dice(this.Height - 2);
					type = TerrainType.Door_Vertical;
					break;

				case Direction.Right:
					left = this.Left + this.Width - 1;
					top = this.Top + Rand.Dice(this.Height - 2);
					type = TerrainType.Door_Vertical;
					break;
			}

			Floor f = this.Level.Floor(left, top);
			f.ChangeTerrain(Terrain.Create(type));

			return f;
		}
	}
}
