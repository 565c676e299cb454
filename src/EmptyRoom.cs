/*
 * A one-cell room that places no traps, items or monsters. Whatever door direction is asked for,
 * it turns its single cell into normal floor and returns that cell.
 */
namespace MonoRogue
{
	public class EmptyRoom : Room
	{
		public EmptyRoom(Level level, int top, int left) : base(level, top, left, 1, 1) { }
		protected override bool CreateTraps() { return true; }
		protected override bool CreateItems() { return true; }
		protected override bool CreateMonsters() { return true; }
		protected override bool CreateRoom() { return true; }

		public override Floor CreateDoor(Direction dir)
		{
			this.Level.Floor(this.Left, this.Top).ChangeTerrain(Terrain.Create(TerrainType.NormalFloor));
			return this.Level.Floor(this.Left, this.Top);
		}
	}
}
