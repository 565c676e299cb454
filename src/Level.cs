/*
 * Holds one dungeon level as a Width by Height grid of Floor cells, built in Initiallize: first
 * the grid and its indestructible border, then the subclass's CreateLevel, then both stairs. As a
 * Worker it is rescheduled through Game.SetTurn, and each DoAction scatters new monsters over
 * empty floor.
 */
using System;
using System.Collections.Generic;

namespace MonoRogue
{
	public abstract class Level : Worker
	{
		protected abstract void CreateLevel();
		
		public Level(int depth)
		{
			this.Depth = depth;
		}
		
		public static int Width = 74;
		public static int Height = 20;

		public Floor UpStair
		{
			get;
			protected set;
		}
		public Floor DownStair
		{
			get;
			protected set;
		}
		public List<List<Floor>> FloorList
		{
			get;
			private set;
		}
		protected List<Room> RoomList
		{
			get;
			set;
		}
		public int Depth
		{
			get;
			private set;
		}

		/// <summary>
		/// Each interior cell spawns a monster on a Rand.Dice(6666) roll no greater than Depth +
		/// 27, so deeper levels spawn more; cells holding a creature, or holding anything but plain
		/// floor, are skipped.
		/// </summary>
		public override void DoAction()
		{
			for(int x = 1; x < Level.Width - 1; x++)
			{
				for(int y = 1; y < Level.Height - 1; y++)
				{
					if(Rand.Dice(6666) <= this.Depth + 27)
					{
						Floor f = this.Floor(x, y);
						if(f.HasCreature || f.Terrain.Type != TerrainType.NormalFloor)
						{
							continue;
						}
						Monster.Create(this, this.Floor(x, y));
					}
				}
			}
			// Carrying the amulet cuts the value passed to SetTurn from 30000 to 3000.
			if (Game.Player.HasAmuletofYender == false)
			{
				Game.SetTurn(30000.0, this);
			}
			else
			{
				Game.SetTurn(3000.0, this);
			}
		}
		
		/// <summary>
		/// CreateLevel and CreateStairs reach cells through Floor, so MakeFloor must fill FloorList
		/// first, and the stair search needs the plain floor that CreateLevel lays.
		/// </summary>
		public override void Initiallize()
		{
			this.FloorList = new List<List<Floor>>();
			this.RoomList = new List<Room>();
			this.MakeFloor();
			this.CreateLevel();
			this.CreateStairs();
			Game.SetTurn(30000.0, this);
		}
		
		/// <summary>
		/// Cells are stored as FloorList[x][y], one inner list per column; the border is then
		/// walled, so other loops keep to 1..Width-2 and 1..Height-2.
		/// </summary>
		private void MakeFloor()
		{
			for(int x = 0; x < Level.Width; x++)
			{
				for(int y = 0; y < Level.Height; y++)
				{
					this.FloorList.Add(new List<Floor>());
					this.FloorList[x].Add(new Floor(x, y));
				}
			}
			for(int y = 0; y < Level.Height; y++)
			{
				this.Floor(0, y).ChangeTerrain(new IndestructibleWall(WallChar.NODIR));
				this.Floor(Level.Width - 1, y).ChangeTerrain(new IndestructibleWall(WallChar.NODIR));
			}
			for(int x = 0; x < Level.Width; x++)
			{
				this.Floor(x, 0).ChangeTerrain(new IndestructibleWall(WallChar.NODIR));
				this.Floor(x, Level.Height - 1).ChangeTerrain(new IndestructibleWall(WallChar.NODIR));
			}
		}
		
		/// <summary>
		/// Retries random cells until one is plain floor, so CreateLevel must leave at least one;
		/// the up stair is placed first.
		/// </summary>
		protected virtual void CreateStairs()
		{
			int x, y;
			while (true)
			{
				x = 2 + Rand.Dice(Level.Width - 4);
				y = 2 + Rand.Dice(Level.Height - 4);
				if(this.Floor(x, y).Terrain.Type == TerrainType.NormalFloor)
				{
					this.UpStair = this.Floor(x, y);
					this.UpStair.ChangeTerrain(Terrain.Create(TerrainType.UpStair));
					break;
				}
			}
			while (true)
			{
				x = 2 + Rand.Dice(Level.Width - 4);
				y = 2 + Rand.Dice(Level.Height - 4);
				if(this.Floor(x, y).Terrain.Type == TerrainType.NormalFloor)
				{
					this.DownStair = this.Floor(x, y);
					this.DownStair.ChangeTerrain(Terrain.Create(TerrainType.DownStair));
					break;
				}
			}
		}
		
		public void CreateAmuletOfYender()
		{
			while(true)
			{
				int x = 2 + Rand.Dice(Level.Width - 4);
				int y = 2 + Rand.Dice(Level.Height - 4);
				if(this.Floor(x,y).Terrain.Type == TerrainType.NormalFloor)
				{
					this.Floor(x,y).Add(Item.Create(AmuletName.AmuletOfYender));
					break;
				}
			}
		}
		public void CreateRegularFood()
		{
			while(true)
			{
				int x = 2 + Rand.Dice(Level.Width - 4);
				int y = 2 + Rand.Dice(Level.Height - 4);
				if(this.Floor(x,y).Terrain.Type == TerrainType.NormalFloor)
				{
					if(Rand.Dice(100) < 50)
					{
						this.Floor(x,y).Add(Item.Create(FoodName.BreadRation));
					}
					else
					{
						this.Floor(x,y).Add(Item.Create(FoodName.MeatRation));
					}
					break;
				}
			}
		}
		
		public Floor Floor(int x, int y)
		{
			return this.FloorList[x][y];
		}
		
		/// <summary>
		/// Bounds are inclusive, so a position at Left + Width or Top + Height still counts; the
		/// first match in RoomList wins, and the result is null if none matches.
		/// </summary>
		public Room CurrentRoom(Character character)
		{
			foreach(var room in this.RoomList)
			{
				if(room.Left <= character.X && character.X <= room.Left + room.Width
				   && room.Top <= character.Y && character.Y <= room.Top + room.Height)
				{
					return room;
				}
			}
			return null;
		}
	}
}
