/*
 * Base for a rectangular room on a Level. The constructor records the room's position and size,
 * runs the subclass steps that lay out floor, items, traps and monsters, and finally sets all four
 * Connected flags to false.
 */
using System.Collections.Generic;

namespace MonoRogue
{
	public abstract class Room
	{
		public Room(Level level, int top, int left, int height, int width)
		{
			this.FloorList = new List<Floor>();
			this.Level = level;
			this.Top = top;
			this.Left = left;
			this.Width = width;
			this.Height = height;
			// These overrides run before any subclass constructor body and before Connected is
			// created, so they can read Top, Left, Width, Height, Level and FloorList but see
			// Connected as null.
			this.CreateRoom();
			this.CreateItems();
			this.CreateTraps();
			this.CreateMonsters();
			this.Connected = new Dictionary<Direction, bool>();
			this.Connected.Add(Direction.Up, false);
			this.Connected.Add(Direction.Down, false);
			this.Connected.Add(Direction.Right, false);
			this.Connected.Add(Direction.Left, false);
		}
		
		protected abstract bool CreateRoom();
		
		protected abstract bool CreateItems();
		protected abstract bool CreateMonsters();
		protected abstract bool CreateTraps();
		
		public abstract Floor CreateDoor(Direction dir);

		public int Top
		{
			get;
			private set;
		}
		public int Left
		{
			get;
			private set;
		}
		public int Width
		{
			get;
			private set;
		}
		public int Height
		{
			get;
			private set;
		}
		public Level Level
		{
			get;
			private set;
		}
		public Dictionary<Direction, bool> Connected
		{
			get;
			set;
		}
		public List<Floor> FloorList
		{
			get;
			protected set;
		}
	}
}
