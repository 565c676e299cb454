/*
 * Holds the amulet catalogue. The List getter builds a new dictionary that maps each amulet kind
 * to its name, weight, colour, material and status flags, and each entry's initializer overrides
 * the constructor's defaults.
 */
using System;
using System.Collections.Generic;

namespace MonoRogue
{
	public class AmuletData
	{
		public string Name { get; private set; }
		public int Weight { get; private set; }
		public bool Cursed { get; private set; }
		public ConsoleColor Color { get; private set; }
		public Material Material { get; private set; }
		public List<ItemStatus> FlagList { get; private set; }

		private AmuletData()
		{
		    Name = string.Empty;
		    Weight = 0;
		    Color = ConsoleColor.Black;
			Material = Material.Steel;
		}

		/// <summary>
		/// Every read allocates fresh records. The acid resistance entry sets no FlagList, so that
		/// property stays null.
		/// </summary>
		public static Dictionary<AmuletName, AmuletData> List {
			get {
				var d = new Dictionary<AmuletName, AmuletData>();
				d.Add(AmuletName.AmuletOfAcidResistance, new AmuletData() { Name = "amulet of acid resistance" , Color = ConsoleColor.Yellow, Material = Material.Steel, Weight = 10});
				d.Add(AmuletName.AmuletOfYender, new AmuletData() { Name = "amulet of Yender", Color = ConsoleColor.Yellow, Material = Material.Silver, FlagList = new List<ItemStatus>(new ItemStatus[] { ItemStatus.Calorie } ), Weight = 10 });
				return d;
			}
		}
	}
}
