/*
 * Defines a floor trap that looks like plain floor until it is found or triggered, then shows its
 * real glyph, name and colour. The constructor keeps the real look in trueinfo and picks a random
 * trap kind using the current dungeon depth. Search rolls the player's dexterity against a die to
 * uncover the trap. React applies the trap kind's effect to the creature that set it off. A
 * successful Search and every React both end in Detect, which rewrites the shown DrawInfo and
 * ShowName in place, so a revealed trap stays revealed.
 */
using System;

namespace MonoRogue
{
	public class Trap : Terrain
	{
		/// <summary>
		/// The base DrawInfo is a white '.' so the trap draws like normal floor until Detect copies
		/// in the '^' from trueinfo; tilenum is stored only in trueinfo.
		/// </summary>
		public Trap(int tilenum, TrapType type) : base(new DrawInfo('.', ConsoleColor.White, ConsoleColor.Black,0),TerrainType.Trap){
			this.ShowName = "floor";
			trueinfo = new DrawInfo('^',ConsoleColor.Red,ConsoleColor.Black,tilenum);
			traptype = type;
			Hidden = true;
			switch(traptype)
			{
				case TrapType.Trap_Random:
					// Trap_Random is always replaced in this case, so later switches need no case
					// for it. The checks run in order and the first true one wins. The blade check
					// passes only when the roll is below depth minus 15, so at depth 15 or
					// shallower it never fires. Example with a roll of 3: at depth 20, 3 < 5 gives
					// Blade; at depth 10 that check fails and 3 < 15 gives Arrow. A roll of 80 or
					// more falls through to Dart.
					int x = Rand.Dice(100);
					if(x < (Game.CurrentDungeon.CurrentLevelNum - 15)){
						traptype = TrapType.Trap_Blade; break;
					}
					if(x < 15){
						traptype = TrapType.Trap_Arrow; break;
					}
					if(x < 20){
						traptype = TrapType.Trap_Door; break;
					}
					if(x < 30){
						traptype = TrapType.Trap_Elec; break;
					}
					if(x < 40){
						traptype = TrapType.Trap_Fire; break;
					}
					if(x < 50){
						traptype = TrapType.Trap_Ice; break;
					}
					if(x < 60){
						traptype = TrapType.Trap_Pois; break;
					}
					if(x < 70){
						traptype = TrapType.Trap_Water; break;
					}
					if(x < 80){
						traptype = TrapType.Trap_Teleport; break;
					}
					traptype = TrapType.Trap_Dart; break;
			}
		}
		public bool Hidden{get;private set;}
		public DrawInfo trueinfo{get;private set;}
		public TrapType traptype{get;private set;}
		/// <summary>
		/// Only the character and the foreground colour change; the background and tile number keep
		/// the values set by the base constructor.
		/// </summary>
		private void Detect()
		{
			DrawInfo.ConsoleChar = trueinfo.ConsoleChar;
			this.Hidden = false;
			switch(traptype)
			{
				case TrapType.Trap_Arrow:
					this.ShowName = "Arrow Trap";
					DrawInfo.FGColor = ConsoleColor.Gray; break;
				case TrapType.Trap_Blade:
					this.ShowName = "Blade Trap";
					DrawInfo.FGColor = ConsoleColor.Red; break;
				case TrapType.Trap_Dart:
					this.ShowName = "Dart Trap";
					DrawInfo.FGColor = ConsoleColor.Gray; break;
				case TrapType.Trap_Elec:
					this.ShowName = "Lightning Trap";
					DrawInfo.FGColor = ConsoleColor.Yellow; break;
				case TrapType.Trap_Fire:
					this.ShowName = "Fire Trap";
					DrawInfo.FGColor = ConsoleColor.Red; break;
				case TrapType.Trap_Ice:
					this.ShowName = "Ice Trap";
					DrawInfo.FGColor = ConsoleColor.Blue; break;
				case TrapType.Trap_Door:
					this.ShowName = "Trap Door";
					DrawInfo.FGColor = ConsoleColor.Red; break;
				case TrapType.Trap_Pois:
					this.ShowName = "Poison Trap";
					DrawInfo.FGColor = ConsoleColor.Green; break;
				case TrapType.Trap_Teleport:
					this.ShowName = "Teleport Trap";
					DrawInfo.FGColor = ConsoleColor.Red; break;
				case TrapType.Trap_Water:
					this.ShowName = "Water Trap";
					DrawInfo.FGColor = ConsoleColor.Blue; break;
			}
		}
		public override bool Search(Player player)
		{
			// A player with Searching set gets 32 added. Example: Temp_Dex 16 while searching
			// gives 48, which succeeds when Rand.Dice(128) comes out below 48; without searching
			// the target is 16.
			int bonus = 0;
			if(player.Searching){
				bonus = 32;
			}
			if((player.Status[CreatureStatus.Temp_Dex] + bonus) > Rand.Dice(128)){
				Detect();
				return true;
			}
			return false;
		}
		public override bool React(Creature creature)
		{
			// Damage arguments grow with CurrentLevelNum. At depth 5 an arrow trap passes
			// Rand.Dice(3,10) and 15, while a dart trap passes Rand.Dice(2,10) and 8.
			int level = Game.CurrentDungeon.CurrentLevelNum;
			switch(traptype)
			{
			case TrapType.Trap_Arrow:
				creature.GetDamage(Rand.Dice(3,(level + 5)),(level + 10),Attribute.None,"Arrow Trap","An Arrow hits"); break;
			case TrapType.Trap_Blade:
				creature.GetDamage(Rand.Dice(5,(level + 10)),(level + 10),Attribute.None,"Blade Trap","Huge Blade strikes"); break;
			case TrapType.Trap_Dart:
				creature.GetDamage(Rand.Dice(2,(level + 5)),(level + 3),Attribute.None,"Dart Trap","A Dart hits"); break;
			case TrapType.Trap_Elec:
				creature.GetDamage(Rand.Dice(2,(level + 5)),(level + 15),Attribute.Elec,"Lightning Trap","Sudden Lightning hits"); break;
			case TrapType.Trap_Fire:
				creature.GetDamage(Rand.Dice(2,(level + 5)),(level + 15),Attribute.Fire,"Fire Trap","Frame bolt hits"); break;
			case TrapType.Trap_Ice:
				creature.GetDamage(Rand.Dice(2,(level + 5)),(level + 15),Attribute.Cold,"Ice Trap","Ice bolt hits"); break;
			case TrapType.Trap_Door:
				// The message appears only when the player has line of sight to the creature
				// within range 7; the fall happens either way.
				if(Utility.LineOfSight(creature.P,Game.Player.P,7)){
					Game.SendMessage(creature.Name + " have fallen through a trap door!",false);
				}
				Game.CurrentDungeon.Fall(creature); break;
			case TrapType.Trap_Pois:
				creature.GetDamage(Rand.Dice(2,(level + 5)),(level + 15),Attribute.Poison,"Poison Trap","Poison gas surrounds"); break;
			case TrapType.Trap_Teleport:
				if(Utility.LineOfSight(creature.P,Game.Player.P,7)){
					Game.SendMessage(creature.Name + " hits a teleport trap!",false);
				}
				// The creature is both user and target of the teleport spell, at power 20.
				Spell.List[SpellList.Teleport].Function(creature,creature,20); break;
			case TrapType.Trap_Water:
				creature.GetDamage(Rand.Dice(2,(level + 5)),(level + 15),Attribute.Water,"Water Trap","Water bolt hits"); break;
			}
			// Every trigger reveals the trap, whichever creature set it off, and React always
			// returns true.
			Detect();
			return true;
		}
		public override bool StepIn()
		{
			return true;
		}
		/// <summary>
		/// Traps never block sight, so the line walk in Utility passes over them like floor.
		/// </summary>
		public override bool Los_Block{
			get{
				return false;
			}
		}
	}
}
