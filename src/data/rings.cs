/*
 * Holds the ring catalogue, keyed by ring kind. Each record gives a name, weight, curse flag,
 * colour, material and a list of status flags. The private constructor rolls a random colour and
 * material. The List getter only supplies name, weight, flags and the curse where needed, so every
 * record's look comes from those rolls. Since List constructs new records on each read, two reads
 * can give the same ring kind different colours and materials.
 */
using System;
using System.Collections.Generic;

namespace MonoRogue
{
	public class RingData
	{
		public string Name { get; private set; }
		public int Weight { get; private set; }
		public bool Cursed { get; private set; }
		public ConsoleColor Color { get; private set; }
		public Material Material { get; private set; }
		public List<ItemStatus> FlagList { get; private set; }

		private RingData()
		{
		    Name = string.Empty;
		    Weight = 0;

			// Both values come from Rand.Dice and select a case in the switches below. A roll of 3
			// for colour and 2 for material, for example, gives a red silver ring.
			int colornum = Rand.Dice(9);
			int kindnum = Rand.Dice(6);

			Color = ConsoleColor.Black;
			Material = Material.Steel;

			// Cases cover 1 to 9; any other value leaves the Black default set above.
			switch (colornum)
			{
				case 1: Color = ConsoleColor.Gray; break;
				case 2: Color = ConsoleColor.Green; break;
				case 3: Color = ConsoleColor.Red; break;
				case 4: Color = ConsoleColor.Yellow; break;
				case 5: Color = ConsoleColor.Blue; break;
				case 6: Color = ConsoleColor.DarkBlue; break;
				case 7: Color = ConsoleColor.DarkGreen; break;
				case 8: Color = ConsoleColor.DarkRed; break;
				case 9: Color = ConsoleColor.DarkYellow; break;
			}

			// Cases cover 1 to 6; any other value leaves the Steel default.
			switch (kindnum)
			{
				case 1: Material = Material.Bone; break;
				case 2: Material = Material.Silver; break;
				case 3: Material = Material.Gold; break;
				case 4: Material = Material.Steel; break;
				case 5: Material = Material.Stone; break;
				case 6: Material = Material.Wooden; break;
			}

			Cursed = false;
		}

		/// <summary>
		/// Every entry calls the constructor again, so colour and material are rerolled per ring on
		/// each read. A mapping from kind to appearance stays fixed only while one returned
		/// dictionary is kept.
		/// </summary>
		public static Dictionary<RingName, RingData> List {
			get {
				var d = new Dictionary<RingName, RingData>();
				// The initializer runs after the constructor and leaves Color and Material alone,
				// so the rolled values stay. Weight is 5 for every ring.
				d.Add(RingName.RingOfPoisonResistance, new RingData() { Name = "ring of poison resistance", Weight = 5, FlagList = new List<ItemStatus>(new ItemStatus[] { ItemStatus.ResPoison }) });
				d.Add(RingName.RingOfFireResistance, new RingData() { Name = "ring of fire resistance", Weight = 5, FlagList = new List<ItemStatus>(new ItemStatus[] { ItemStatus.ResFire }) });
				d.Add(RingName.RingOfColdResistance, new RingData() { Name = "ring of cold resistance", Weight = 5, FlagList = new List<ItemStatus>(new ItemStatus[] { ItemStatus.ResCold }) });
				d.Add(RingName.RingOfSeeInvisible, new RingData() { Name = "ring of see invisible", Weight = 5, FlagList = new List<ItemStatus>(new ItemStatus[] { ItemStatus.SeeInvisible }) });
				d.Add(RingName.RingOfConstitution, new RingData() { Name = "ring of constitution", Weight = 5, FlagList = new List<ItemStatus>(new ItemStatus[] { ItemStatus.ConBonus }) });
				d.Add(RingName.RingOfSustaince, new RingData() { Name = "ring of sustance", Weight = 5, FlagList = new List<ItemStatus>(new ItemStatus[] { ItemStatus.Calorie }) });
				d.Add(RingName.RingOfDexterity, new RingData() { Name = "ring of dexterity", Weight = 5, FlagList = new List<ItemStatus>(new ItemStatus[] { ItemStatus.DexBonus }) });
				d.Add(RingName.RingOfEvasion, new RingData() { Name = "ring of evasion", Weight = 5, FlagList = new List<ItemStatus>(new ItemStatus[] { ItemStatus.DodgingBonus }) });			
				// Only hunger, regeneration and teleport set Cursed to true. Hunger shares the
				// Calorie flag with the sustenance ring, so in this table only Cursed tells those
				// two apart.
				d.Add(RingName.RingOfHunger, new RingData() { Name = "ring of hunger", Cursed = true, Weight = 5, FlagList = new List<ItemStatus>(new ItemStatus[] { ItemStatus.Calorie }) });
				d.Add(RingName.RingOfLevitation, new RingData() { Name = "ring of levitation", Weight = 5, FlagList = new List<ItemStatus>(new ItemStatus[] { ItemStatus.Levitation }) });
				d.Add(RingName.RingOfProtection, new RingData() { Name = "ring of protection", Weight = 5, FlagList = new List<ItemStatus>(new ItemStatus[] { ItemStatus.ArmourClassBonus }) });			
				d.Add(RingName.RingOfRegeneration, new RingData() { Name = "ring of regeneration", Cursed = true, Weight = 5, FlagList = new List<ItemStatus>(new ItemStatus[] { ItemStatus.Regeneration }) });			
				// Slaying is the only ring with two flags, HitBonus and DamageBonus.
				d.Add(RingName.RingOfSlaying, new RingData() { Name = "ring of slaying", Weight = 5, FlagList = new List<ItemStatus>(new ItemStatus[] { ItemStatus.HitBonus, ItemStatus.DamageBonus } ) });
				d.Add(RingName.RingOfStrength, new RingData() { Name = "ring of strength", Weight = 5, FlagList = new List<ItemStatus>(new ItemStatus[] { ItemStatus.StrBonus }) });
				d.Add(RingName.RingOfSustainAbility, new RingData() { Name = "ring of sustain ability", Weight = 5, FlagList = new List<ItemStatus>(new ItemStatus[] { ItemStatus.SustainAbility }) });
				d.Add(RingName.RingOfTeleport, new RingData() { Name = "ring of teleport", Cursed = true, Weight = 5, FlagList = new List<ItemStatus>(new ItemStatus[] { ItemStatus.RandomTeleport }) });
				return d;
			}
		}       
	}
}
