/*
 * Lays out a level on a 3 by 3 grid of room slots. The interior is filled with wall, each slot
 * gets a NormalRoom or an EmptyRoom, and random slots are linked to their right or lower neighbour
 * until all nine can be reached from the top-left. Links are kept in each room's Connected flags
 * and carved by Dig, and every room goes into RoomList.
 */
using System;

namespace MonoRogue
{
	class RogueLevel : Level
	{
		public RogueLevel(int depth)
			: base(depth)
		{
		}

		/// <summary>
		/// All three arrays are indexed [column, row] over the slots.
		/// </summary>
		private RoomType[,] roomType = new RoomType[3, 3];
		private Room[,] rooms = new Room[3, 3];
		private bool[,] mustExsist = new bool[3, 3];
		
		protected override void CreateLevel()
		{
			int i = 0;

			this.FillLevelWithWall();
			this.SetMustExsist();

			// 最低三つの部屋を生成する
			while (i < 3)
			{
				i = 0;
				
				for (int x = 0; x < 3; x++)
				{
					for (int y = 0; y < 3; y++)
					{
						this.roomType[x, y] = RoomType.NoRoom;
					}
				}
				// どの部屋を生成するか決める
				for (int x = 0; x < 3; x++)
				{
					for (int y = 0; y < 3; y++)
					{
						// Each case of SetMustExsist forces three slots, so whenever one of those
						// cases is taken the first pass already counts three and ends the loop.
						if (Rand.Dice(100) < 60 || this.mustExsist[x, y] == true)
						{
							i++;
							this.roomType[x, y] = RoomType.NormalRoom;
						}
						else
						{
							this.roomType[x, y] = RoomType.NoRoom;
						}
					}
				}
			}
			
			for (int x = 0; x < 3; x++)
			{
				for (int y = 0; y < 3; y++)
				{
					if(this.roomType[x, y] == RoomType.NormalRoom)
					{
						// Integer division gives Height / 3 = 6 and Width / 3 = 24, so row y
						// starts at y * 7 before the - 1, and column x starts at x * 74 / 3, that
						// is 0, 24 or 49.
						int height = Rand.Dice(3) + 3;
						int width = Rand.Dice(15) + 7;
						int roomTop = y * (Level.Height / 3 + 1) + Rand.Dice(Level.Height / 3 - height) - 1;
						int roomLeft = x * Level.Width / 3 + Rand.Dice(Level.Width / 3 - width);
						this.rooms[x, y] = new NormalRoom(this, roomTop, roomLeft, height, width);
					}
					else if(this.roomType[x, y] == RoomType.NoRoom)
					{
						// Empty slots start from y * 20 / 3, that is 0, 6 or 13, plus a random
						// offset.
						int roomTop = y * Level.Height / 3 + Rand.Dice(Level.Height / 3 - 2);
						int roomLeft = x * Level.Width / 3 + Rand.Dice(Level.Width / 3 - 2);
						this.rooms[x, y] = new EmptyRoom(this, roomTop, roomLeft);
					}
				}
			}
			while(this.AllRoomConected() == false)
			{
				// These values are used directly as slot indices, so each must land in 0..2; a
				// slot with no free right or lower link changes nothing, and the loop draws again.
				int roomX = Rand.Dice(3) - 1;
				int roomY = Rand.Dice(3) - 1;
				this.ConnectRoom(roomX, roomY);
			}
			for(int x = 0; x < 3; x++)
			{
				for(int y = 0; y < 3; y++)
				{
					this.RoomList.Add(this.rooms[x, y]);
				}
			}
		}
		
		private void FillLevelWithWall()
		{
			for(int x = 1; x < Level.Width - 1; x++)
			{
				for(int y = 1; y < Level.Height - 1; y++)
				{
					this.Floor(x, y).ChangeTerrain(Terrain.Create(TerrainType.Wall_Nodir));
				}
			}
		}
		
		/// <summary>
		/// Clears all flags, then forces one set of three slots; cases 1 and 4 force the same left
		/// column.
		/// </summary>
		private void SetMustExsist()
		{
			for(int x = 0; x < 3; x++)
			{
				for(int y = 0; y < 3; y++)
				{
					this.mustExsist[x, y] = false;
				}
			}
			switch(Rand.Dice(6))
			{
				case 1:
					this.mustExsist[0, 2] = this.mustExsist[0, 1] = this.mustExsist[0, 0] = true;
					break;
				case 2:
					this.mustExsist[1, 2] = this.mustExsist[1, 1] = this.mustExsist[1, 0] = true;
					break;
				case 3:
					this.mustExsist[2, 2] = this.mustExsist[2, 1] = this.mustExsist[2, 0] = true;
					break;
				case 4:
					this.mustExsist[0, 2] = this.mustExsist[0, 1] = this.mustExsist[0, 0] = true;
					break;
				case 5:
					this.mustExsist[2, 1] = this.mustExsist[1, 1] = this.mustExsist[1, 0] = true;
					break;
				case 6:
					this.mustExsist[1, 2] = this.mustExsist[0, 2] = this.mustExsist[2, 0] = true;
					break;
			}
		}
		
		/// <summary>
		/// Links the slot to the one on its right if that side is free, otherwise to the one below,
		/// otherwise does nothing. The continue fires only while the flag is already set, and the
		/// flag stays set, so a link is made only at next = 1. Both sides' flags are set together,
		/// which keeps Right of one slot equal to Left of its neighbour, as VisitRoom relies on.
		/// </summary>
		private void ConnectRoom(int roomX, int roomY)
		{
			// room acsesses right room
			for(int next = 1; roomX + next < 3; next++)
			{
				// move to right room
				if(this.rooms[roomX, roomY].Connected[Direction.Right])
				{
					continue;
				}
				rooms[roomX, roomY].Connected[Direction.Right] = true;
				rooms[roomX + next, roomY].Connected[Direction.Left] = true;
				Floor door1 = rooms[roomX, roomY].CreateDoor(Direction.Right);
				Floor door2 = rooms[roomX + next, roomY].CreateDoor(Direction.Left);
				this.Dig(door1, door2, Direction.Right);
				return;
			}
			// room access down room
			for(int next = 1; roomY + next < 3; next++)
			{
				// move to down room
				if(this.rooms[roomX, roomY].Connected[Direction.Down])
				{
					continue;
				}
				this.rooms[roomX, roomY].Connected[Direction.Down] = true;
				this.rooms[roomX, roomY + next].Connected[Direction.Up] = true;
				Floor door1 = this.rooms[roomX, roomY].CreateDoor(Direction.Down);
				Floor door2 = this.rooms[roomX, roomY + next].CreateDoor(Direction.Up);
				this.Dig(door1, door2, Direction.Down);
				return;
			}
		}
		
		private bool[,] visited = new bool[3, 3];
		
		private bool AllRoomConected()
		{
			for(int x = 0; x < 3; x++)
			{
				for(int y = 0; y < 3; y++)
				{
					this.visited[x, y] = false;
				}
			}
			// Counts the slots reachable from (0, 0) along links in all four directions; only a
			// fully linked grid reaches 9.
			return this.VisitRoom(0, 0) == 9;
		}
		
		private int VisitRoom(int roomX, int roomY)
		{
			// A visited slot counts 0, so cycles are not counted twice; edge slots never hold a
			// flag pointing off the grid.
			if(this.visited[roomX, roomY] == true)
			{
				return 0;
			}
			this.visited[roomX, roomY] = true;
			int count = 1;
			if(this.rooms[roomX, roomY].Connected[Direction.Right] == true)
			{
				count += this.VisitRoom(roomX + 1, roomY);
			}
			if(this.rooms[roomX, roomY].Connected[Direction.Down] == true)
			{
				count += this.VisitRoom(roomX, roomY + 1);
			}
			if(this.rooms[roomX, roomY].Connected[Direction.Left] == true)
			{
				count += this.VisitRoom(roomX - 1, roomY);
			}
			if(this.rooms[roomX, roomY].Connected[Direction.Up] == true)
			{
				count += this.VisitRoom(roomX, roomY - 1);
			}
			return count;
		}

		/// <summary>
		/// Carves a Z-shaped corridor made of a run along door1's row, a run along door2's row, and
		/// a cross piece at column middle joining them. Doors at (10, 5) and (20, 8) with a roll of
		/// 4 give middle = 14, carving (11..13, 5), (15..19, 8) and (14, 5..8). The Down case swaps
		/// rows and columns.
		/// </summary>
		private bool Dig(Floor door1, Floor door2, Direction dir)
		{
			int middle = 0;
			switch(dir)
			{
				case Direction.Right:
					middle = door1.X + Rand.Dice(door2.X - door1.X - 1);
					for(int x = door1.X + 1; x < middle; x++)
					{
						Floor floor = this.Floor(x, door1.Y);
						floor.ChangeTerrain(Terrain.Create(TerrainType.NormalFloor));
					}
					for(int x = middle + 1; x < door2.X; x++)
					{
						Floor floor = this.Floor(x, door2.Y);
						floor.ChangeTerrain(Terrain.Create(TerrainType.NormalFloor));
					}
					for(int y = Math.Min(door1.Y, door2.Y); y <= Math.Max(door1.Y, door2.Y); y++)
					{
						Floor floor = this.Floor(middle, y);
						floor.ChangeTerrain(Terrain.Create(TerrainType.NormalFloor));
					}
					break;
				case Direction.Down:
					middle = door1.Y + Rand.Dice(door2.Y - door1.Y - 1);
					for(int y = door1.Y + 1; y < middle; y++)
					{
						Floor floor = this.Floor(door1.X, y);
						floor.ChangeTerrain(Terrain.Create(TerrainType.NormalFloor));
					}
					for(int y = middle + 1; y < door2.Y; y++)
					{
						Floor floor = this.Floor(door2.X, y);
						floor.ChangeTerrain(Terrain.Create(TerrainType.NormalFloor));
					}
					for(int x = Math.Min(door1.X, door2.X); x <= Math.Max(door1.X, door2.X); x++)
					{
						Floor floor = this.Floor(x, middle);
						floor.ChangeTerrain(Terrain.Create(TerrainType.NormalFloor));
					}
					break;
			}
			return true;
		}
	}
}
