/*
 * A level whose CreateLevel adds nothing beyond the walled grid.
 */
namespace MonoRogue
{
	class EmptyLevel : Level
	{
		public EmptyLevel(int depth)
			: base(depth)
		{
		}

		protected override void CreateLevel()
		{	
		}
	}
}
