/*
 * Provides grid geometry for the current dungeon level. Distance gives an integer distance
 * estimate, and LineOfSight_List walks a straight line over floors, stopping at the first terrain
 * that blocks sight. LineOfSight and LineOfShoot use Distance for the range check and the walk for
 * the path, and BallArea combines both to gather the visible cells around a centre. The line
 * helpers read Game.CurrentDungeon.CurrentLevel, while NextFloor uses the level passed to it.
 * Small helpers also convert between offsets, directions, console keys and class names.
 */
using System;
using System.Collections.Generic;

namespace MonoRogue
{
	/// <summary>
	/// X and Y have private setters, so a Position never changes after construction.
	/// </summary>
	public class Position
	{
		public Position(int x,int y){
			this.X = x;
			this.Y = y;
		}
		public int X{get;private set;}
		public int Y{get;private set;}
	}
	public static class Utility
	{
		public static bool LineOfSight(Position source, Position target){
			// Without an explicit range, 101 is used.
			return LineOfSight(source,target,101);
		}
		public static bool LineOfSight(Position source, Position target, int MaxRange)
		{
			int xbegin = source.X;
			int ybegin = source.Y;
			int xend = target.X;
			int yend = target.Y;
			int xdif = xend - xbegin;
			int ydif = yend - ybegin;
			if(Distance(source,target) > MaxRange)
				return false;
			if(xdif == 0 && ydif == 0)
				return true;
			// The walk stops early at the first floor that blocks sight and includes that floor.
			// So the target still counts as visible when it is itself a wall, as long as nothing
			// before it blocks.
			var line = LineOfSight_List(source,target,MaxRange);
			if(line[line.Count - 1].X == target.X && line[line.Count - 1].Y == target.Y){
				return true;
			}
			return false;
		}
		public static bool LineOfShoot(Position source, Position target, int MaxRange){
			if(!LineOfSight(source,target,MaxRange)){
				return false;
			}
			var line = LineOfSight_List(source,target,MaxRange);
			for(int i = 0; i < line.Count; i++)
			{
				// The first and last floors, which are the shooter's and the target's own cells,
				// are skipped; a creature on any cell in between blocks the shot.
				if(i == 0 || i == (line.Count - 1)){
					continue;
				}
				if(line[i].HasCreature){
					return false;
				}
			}
			return true;
		}
		public static List<Floor> LineOfSight_List(Position source, Position target, int MaxRange)
		{
			var FloorList = new List<Floor>();
			int xbegin = source.X;
			int ybegin = source.Y;
			int xend = target.X;
			int yend = target.Y;
			int xdif = xend - xbegin;
			int ydif = yend - ybegin;
			if(xdif == 0 && ydif == 0){
				FloorList.Add(Game.CurrentDungeon.CurrentLevel.Floor(source.X,source.Y));
				return FloorList;
			}
			// Steps one cell at a time along the axis with the larger difference and computes the
			// other coordinate from the slope; when both differences are equal, the y branch is
			// used. The list starts at source and ends at the target or at the first blocking
			// floor.
			if(Math.Abs(xdif) > Math.Abs(ydif))
			{
				// y needed in respect x
				double slope = ((double)ydif/ (double)xdif);// y = slope * x + b
				if(xdif > 0)
				{
					// must positive x
					for(int x = xbegin; x <= xend; x++){
						double tempy = ybegin + (slope * (x - xbegin));
						// A fractional value is rounded with +0.5 when the minor difference is
						// negative and +0.49 otherwise, so an exact half moves toward the source.
						// Example from (0,0) to (2,1): at x=1 y is 0.5, giving (int)0.99 = 0. From
						// (2,1) to (0,0) the same point gives (int)1.0 = 1, so a path and its
						// reverse can pass through different cells.
						if(tempy != (int)tempy){
							// casting
							if(ydif < 0){
								tempy = (int)(tempy + 0.5);
							}else
								tempy = (int)(tempy + 0.49);
						}
						Floor floor = Game.CurrentDungeon.CurrentLevel.Floor(x, (int)tempy);
						FloorList.Add(floor);
						if(floor.Terrain.Los_Block)
							return FloorList;
					}
				}else{
					// must negative x
					for(int x = xbegin; x >= xend; x--){
						double tempy = ybegin + (slope * (x - xbegin));
						if(tempy != (int)tempy){
							// casting
							if(ydif < 0){
								tempy = (int)(tempy + 0.5);
							}else
								tempy = (int)(tempy + 0.49);
						}
						Floor floor = Game.CurrentDungeon.CurrentLevel.Floor(x,(int)tempy);
						FloorList.Add(floor);
						if(floor.Terrain.Los_Block)
							return FloorList;
					}
				}
			}else{
				// x needed in respect y
				double slope = ((double)xdif / (double)ydif); //x = slope * y + b
				if(ydif > 0){
					// must positive y
					for(int y = ybegin; y <= yend; y++){
						double tempx = xbegin + (slope * (y - ybegin));
						// The same rounding rule applies to x when y is the major axis.
						if(tempx != (int)tempx){
							// casting
							if(xdif < 0){
								tempx = (int)(tempx + 0.5);
							}else
								tempx = (int)(tempx + 0.49);
						}
						Floor floor = Game.CurrentDungeon.CurrentLevel.Floor((int)tempx, y);
						FloorList.Add(floor);
						if(floor.Terrain.Los_Block)
							return FloorList;
					}
				}else{
					// must negative y
					for(int y = ybegin; y >= yend; y--){
						double tempx = xbegin + (slope * (y - ybegin));
						if(tempx != (int)tempx){
							// casting
							if(xdif < 0){
								tempx = (int)(tempx + 0.5);
							}else
								tempx = (int)(tempx + 0.49);
						}
						Floor floor = Game.CurrentDungeon.CurrentLevel.Floor((int)tempx, y);
						FloorList.Add(floor);
						if(floor.Terrain.Los_Block)
							return FloorList;
					}
				}
			}
			return FloorList;
		}
		public static Floor NextFloor(Direction dir, Creature creature)
		{
			return NextFloor(dir,new Position(creature.X,creature.Y),creature.CurrentLevel);
		}
		//ex) Direction.Right, Player, Return = floor right of player in same level
		public static Floor NextFloor(Direction dir,Position position,Level currentLevel)
		{
			int xdif = 0;int ydif = 0;
			switch(dir)
			{
				case Direction.Up:
					xdif = 0;ydif = -1;break;
				case Direction.UpRight:
					xdif = 1;ydif =-1;break;
				case Direction.Right:
					xdif = 1; ydif = 0;break;
				case Direction.DownRight:
					xdif = 1; ydif = 1; break;
				case Direction.Down:
					xdif = 0; ydif = 1; break;
				case Direction.DownLeft:
					xdif = -1; ydif = 1; break;
				case Direction.Left:
					xdif = -1; ydif = 0; break;
				case Direction.UpLeft:
					xdif = -1; ydif = -1; break;
				default:
					break;
			}
			int fx = position.X + xdif;
			int fy = position.Y + ydif;
			// The target is clamped to 0..Width-1 and 0..Height-1, so a step off the edge returns
			// the edge floor itself; Left from x=0 gives x=0 again. Center, Fail and any unlisted
			// value keep both offsets at 0 and return the starting floor.
			if(fx < 0){
				fx = 0;
			}
			if(fx > Level.Width - 1){
				fx = Level.Width - 1;
			}
			if(fy < 0){
				fy = 0;
			}
			if(fy > Level.Height - 1){
				fy = Level.Height - 1;
			}
			Floor nextFloor = currentLevel.Floor(fx,fy);
			return nextFloor;
		}
		public static string ClassName(PlayerClass classname){
			switch(classname){
			case PlayerClass.Warrior:
				return "Warrior";
			case PlayerClass.Rogue:
				return "Rogue";
			case PlayerClass.Wizard:
				return "Wizard";
			}
			// A value that is not one of the three classes yields an empty string.
			return string.Empty;
		}
		public static Direction DiffToDir(int xdiff, int ydiff)
		{
			// Only -1, 0 and 1 are mapped. An xdiff other than ±1 takes the else branch as if it
			// were 0, so (2,1) gives Down, and a ydiff outside -1..1 falls through to Center.
			if(xdiff == 1){
				if(ydiff == 1)
					return Direction.DownRight;
				if(ydiff == 0)
					return Direction.Right;
				if(ydiff == -1)
					return Direction.UpRight;
			}else if(xdiff == -1){
				if(ydiff == 1)
					return Direction.DownLeft;
				if(ydiff == 0)
					return Direction.Left;
				if(ydiff == -1)
					return Direction.UpLeft;
			}else{
				if(ydiff == 1)
					return Direction.Down;
				if(ydiff == 0)
					return Direction.Center;
				if(ydiff == -1)
					return Direction.Up;
			}
			return Direction.Center;
		}
		public static char ConsoleInputToChar(ConsoleKeyInfo key){
			// ConsoleKey letter values equal the uppercase ASCII letters, so adding 'a' - 'A' (32)
			// gives the lowercase letter; ConsoleKey.K (75) becomes 'k'.
			return (char)(((int)key.Key) + 'a' - 'A');
		}
		
		public static int ConsoleInputToInt(ConsoleKeyInfo key){
			// The top-row digit keys D0..D9 are 48..57, so subtracting '0' yields 0..9; other keys
			// give numbers outside that range.
			return ((int)(key.Key)) - '0';
		}
		public static List<Floor> BallArea(Floor floor, int r)
		{
			var list = new List<Floor>();
			// The outer loop goes ring by ring from distance 0 to r, so the list is ordered
			// nearest first and each cell is added only in the pass matching its Distance. Cells
			// on row or column 0 or past the level edge are skipped. Corner cells whose Distance
			// exceeds r are never added, and a cell is kept only if the centre can see it.
			for(int i=0;i<=r;i++){
				for(int x=floor.X - r;x<=floor.X + r;x++){
					for(int y=floor.Y - r;y<=floor.Y +r;y++){
						if(x <= 0 || x >= Level.Width || y <= 0 || y >= Level.Height)
							continue;
						if(Distance(new Position(x,y),floor.P) != i)
							continue;
						if(!LineOfSight(floor.P,new Position(x,y)))
							continue;
						list.Add(Game.CurrentDungeon.CurrentLevel.Floor(x,y));
					}
				}
			}
			return list;
		}
		public static int Distance ( Position p1, Position p2)
		{
			int deltaY = (p1.Y <= p2.Y) ? (p2.Y - p1.Y) : (p1.Y - p2.Y);
			int deltaX = (p1.X <= p2.X) ? (p2.X - p1.X) : (p1.X - p2.X);
			// deltaY,deltaX들의 사이즈가 워낙 작으므로 오버플로 어쩌구는 신경쓰지 않는다. 16비트 정수로 되도는진 앖지만
			int initialGuess = (deltaY*deltaY)+(deltaX*deltaX);
			// Integer Newton steps move this guess toward the square root of dx²+dy². Example
			// dx=3, dy=4: the sum is 25, the guess is 4+1=5, and the step (25-25)/10 is 0, giving
			// 5. For dx=dy=1 the guess is 1 and the step (2-1)/2 truncates to 0, so all eight
			// neighbours are at distance 1. For dx=dy=2 the sum is 8, the guess is 3, and the step
			// (8-9)/6 is 0, giving 3.
			int guess = (deltaY <=deltaX) ? (deltaX +(deltaY/2)) : (deltaY +(deltaX/2));
			if ( deltaY == 0 || deltaX == 0 ) { return guess; }//우리의 알고리즘엔 딱 1이나 0으로 나누어지는 부분이 없다. 아시는가. 
			//guess에는 어느정도 근사되는 값이 들어온다.(초기값???)
			while (true) { //그걸 확실하게 수정하고 돌림.
				int temp = (initialGuess - guess*guess) / (2 * guess);//이걸해야 음수도괜찮고 부동소수점을 굳이안해도 계산애러생각안해도됨.
				if (temp == 0) { break; }
				guess += temp;
			}
			return guess;//정수.
		}
	}
}
