/*
 * Loads monster definitions from MonData.txt into two static dictionaries and parses packed text
 * fields into colours, hit points, flags and attack lists. Both dictionaries are filled lazily:
 * the first read of List or Namelist runs Initiallize when its backing field is null. Each line
 * yields one MonsterData keyed by name and one name-to-number entry. Hit points are rolled once
 * while loading, so every later use of a MonsterData sees the same MaxHP. MonsterAttack holds one
 * attack as an attribute, an attack type, dice count and sides, and a speed.
 */
using System;
using System.Collections.Generic;

using System.IO;

namespace MonoRogue
{
	public class MonsterAttack
	{
		public MonsterAttack(
			Attribute attribute,
			AttackType type,
			int num,
			int side,
			int speed
		)
		{
			this.Attribute = attribute;
			this.Type = type;
			this.DiceNum = num;
			this.DiceSide = side;
			this.AttackSpeed = speed;
		}

		/// <summary>
		/// Default attack: no attribute, normal type, zero dice, speed 100.
		/// </summary>
		public MonsterAttack()
		{
			this.Attribute = MonoRogue.Attribute.None;
			this.Type = AttackType.Normal;
			this.DiceNum = 0;
			this.DiceSide = 0;
			this.AttackSpeed = 100;
		}

		public AttackType Type { get; set; }
		public Attribute Attribute { get; set; }
		public int DiceNum { get; set; }
		public int DiceSide { get; set; }
		public int AttackSpeed { get; set; }
	}

	public class MonsterData
	{
		private static Dictionary<string, MonsterData> list;
		private static Dictionary<string, int> namelist;

		/// <summary>
		/// Sets defaults only. The loader's object initializer overwrites most of them, but Rare
		/// stays 1 and MagicResistance stays 0 unless the initializer sets them.
		/// </summary>
		private MonsterData()
		{
			this.Name = "debugging monster";
			this.BaseSpeed = Creature.NormalSpeed;
			this.MaxHP = -1;
			this.MaxMP = 1;
			this.HitDice = 10;
			this.Level = 1;
			this.Rare = 1;
			this.ExperienceRate = 100;
			this.HitBase = 0;
			this.DamBase = 0;
			this.Dodging = 0;
			this.ArmourClass = 0;
			this.ConsoleChar = '?';
			this.Flags = MonsterFlags.Normal;
			this.Color = ConsoleColor.White;
			this.Spells = new List<SpellList>();
		}

		public String Name { get; private set; }
		public int BaseSpeed { get; private set; }
		public int MaxHP { get; private set; }
		public int MaxMP { get; private set; }
		public int HitDice { get; private set; }
		public int MagicResistance { get; private set; }
		public int Level { get; private set; }
		public int ExperienceRate { get; private set; }
		public int HitBase { get; private set; }
		public int DamBase { get; private set; }
		public int Str { get; private set; }
		public int Int { get; private set; }
		public int Wiz { get; private set; }
		public int Dex { get; private set; }
		public int Con { get; private set; }
		public int Chr { get; private set; }
		public int Rare { get; private set; }
		public int Dodging { get; private set; }
		public int ArmourClass { get; private set; }
		public char ConsoleChar { get; private set; }

		public MonsterFlags Flags { get; private set; }
		public ConsoleColor Color { get; private set; }

		public List<MonsterAttack> Attacks { get; private set; }
		public List<MonsterAttack> CounterAttacks { get; private set; }
		public List<SpellList> Spells { get; private set; }

		/// <summary>
		/// Namelist maps a monster name to the number in the first column, and NumToName reads it
		/// in reverse.
		/// </summary>
		public static Dictionary<string, int> Namelist
		{
			get
			{
				if (MonsterData.namelist == null)
					MonsterData.Initiallize();
				return MonsterData.namelist;
			}
		}

		/// <summary>
		/// Splits on '/' and ORs every segment that exactly matches a ConsoleColor name, so
		/// "Red/Blue" gives Red | Blue. Parsing stops at the first empty segment, and White is
		/// returned when nothing matches.
		/// </summary>
		private static ConsoleColor StrToColor(string str)
		{
			List<ConsoleColor> list = new List<ConsoleColor>();
			foreach (string buff in str.Split(new char[] { '/' }))
			{
				if (buff == string.Empty)
					break;

				foreach (ConsoleColor consoleColor in ConsoleColor.GetValues(typeof(ConsoleColor)))
					if (consoleColor.ToString() == buff)
						list.Add(consoleColor);
			}

			if (list.Count == 0)
				return ConsoleColor.White;

			ConsoleColor color = list[0];
			for (int i = 1; i < list.Count; i++)
				color |= list[i];

			return color;
		}

		/// <summary>
		/// Reads the "low-high" range. For "10-20" the result is 10 + Rand.Dice(10) - 1.
		/// </summary>
		private static int StrToHP(string str)
		{
			String[] buffs = str.Split(new char[] { '-' });
			return int.Parse(buffs[0]) + Rand.Dice(int.Parse(buffs[1]) - int.Parse(buffs[0])) - 1;
		}

		private static Attribute StrToAttribute(string str)
		{
			foreach (Attribute attribute in Attribute.GetValues(typeof(Attribute)))
				if (attribute.ToString() == str)
					return attribute;

			return Attribute.None;
		}

		/// <summary>
		/// Segments are split on '-' and matching AttackType names are ORed together. If none
		/// match, the result falls back to Normal rather than None.
		/// </summary>
		private static AttackType StrToAttackType(string str)
		{
			AttackType attackType = AttackType.None;
			foreach (String buff in str.Split(new char[] { '-' }))
			{
				if (buff == string.Empty)
					break;

				foreach (AttackType type in AttackType.GetValues(typeof(AttackType)))
					if (type.ToString() == buff)
						attackType |= type;
			}

			if (attackType == AttackType.None)
				attackType = AttackType.Normal;

			return attackType;
		}

		/// <summary>
		/// Each '/'-separated attack has the form "Attribute+Type+NdM". For example
		/// "Fire+Normal+2d6" gives DiceNum 2 and DiceSide 6. Speed is fixed at 100. An unknown
		/// attribute becomes None, and a segment with fewer than three '+' parts throws.
		/// </summary>
		private static List<MonsterAttack> StrToAttacks(string str)
		{
			List<MonsterAttack> list = new List<MonsterAttack>();
			foreach (String attack in str.Split(new char[] { '/' }))
			{
				if (attack == string.Empty)
					break;
				String[] buffs = attack.Split(new char[] { '+' });
				String[] par = buffs[2].Split(new char[] { 'd' });
				list.Add(new MonsterAttack(StrToAttribute(buffs[0]), StrToAttackType(buffs[1]), int.Parse(par[0]), int.Parse(par[1]), 100));
			}

			return list;

		}

		/// <summary>
		/// Works the same way as StrToColor, but returns None when no names match.
		/// </summary>
		private static MonsterFlags StrToFlags(string str)
		{
			List<MonsterFlags> list = new List<MonsterFlags>();
			foreach (string buff in str.Split(new char[] { '/' }))
			{
				if (buff == string.Empty)
					break;

				foreach (MonsterFlags flag in MonsterFlags.GetValues(typeof(MonsterFlags)))
					if (flag.ToString() == buff)
						list.Add(flag);
			}

			if (list.Count == 0)
				return MonsterFlags.None;

			MonsterFlags flags = list[0];
			for (int i = 1; i < list.Count; i++)
				flags |= list[i];

			return flags;
		}

		#region Public Static

		/// <summary>
		/// Linear search over Namelist values. It returns the first name whose number matches, or
		/// "Dummy" if none does.
		/// </summary>
		public static String NumToName(int num)
		{
			foreach (KeyValuePair<string, int> pair in MonsterData.Namelist)
				if(pair.Value == num)
					return pair.Key;

			return "Dummy";
		}

		/// <summary>
		/// Each line must have at least 24 comma-separated columns. Column 0 is the number, 1 the
		/// name (also the key), 2 the display character, 3 the colour, 6 the HP range, 18 the
		/// experience (scaled by 100), 19 the attacks, and 22 and 23 the flags, which are ORed
		/// together. Columns 20 and 21 are not read. A repeated name makes Dictionary.Add throw.
		/// </summary>
		public static void Initiallize()
		{
			Stream in_stream = new FileStream("MonData.txt", FileMode.Open);
			
			if (in_stream != null)
			{
				MonsterData.list = new Dictionary<string, MonsterData>();
				MonsterData.namelist = new Dictionary<string, int>();
				StreamReader sr = new StreamReader(in_stream);
				string line;
				while ((line = sr.ReadLine()) != null)
				{
					String[] data = line.Split(new char[] { ',' });
					// Namelist was just assigned above, so this getter returns it without
					// recursing into Initiallize.
					MonsterData.Namelist.Add(data[1], int.Parse(data[0]));

					MonsterData.list.Add(data[1],
						new MonsterData()
						{
							Name = data[1],
							ConsoleChar = data[2][0],
							Color = MonsterData.StrToColor(data[3]),
							MagicResistance = int.Parse(data[4]),
							HitDice = int.Parse(data[5]),
							MaxHP = MonsterData.StrToHP(data[6]),
							MaxMP = int.Parse(data[7]),
							Level = int.Parse(data[8]),
							BaseSpeed = int.Parse(data[9]),
							ArmourClass = int.Parse(data[10]),
							Dodging = int.Parse(data[11]),
							Str = int.Parse(data[12]),
							Int = int.Parse(data[13]),
							Wiz = int.Parse(data[14]),
							Dex = int.Parse(data[15]),
							Con = int.Parse(data[16]),
							Chr = int.Parse(data[17]),
							HitBase = 10,
							ExperienceRate = int.Parse(data[18]) * 100,
							Rare = 1,
							Flags = MonsterData.StrToFlags(data[22]) | MonsterData.StrToFlags(data[23]),
							Attacks = MonsterData.StrToAttacks(data[19]),
							Spells = new List<SpellList>()
						});
				}

				sr.Close();

				in_stream.Close();
			}
		}

		/// <summary>
		/// Lazily loads on first access.
		/// </summary>
		public static Dictionary<string, MonsterData> List
		{
			get
			{
				if (MonsterData.list == null)
					MonsterData.Initiallize();
				return MonsterData.list;
			}
		}
		#endregion
	}
}
