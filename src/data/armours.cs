/*
 * Holds the armour catalogue as data, keyed by armour kind. Each record gives the equipment slot,
 * base armour class, EVpena, shield value, weight, display colour and material. The private
 * constructor fills every field with a default. The static List getter then builds one record per
 * kind with object initializers that override only the fields that differ. Nothing is cached:
 * callers get a new dictionary and new records on every read of List.
 */
using System;
using System.Collections.Generic;

namespace MonoRogue
{
	public class ArmourData
	{
		/// <summary>
		/// Zeroes every numeric stat and picks Black, Steel and Slot.None. Initializers in List run
		/// after this body, so an entry that leaves a field out keeps these values; the cloak, for
		/// example, keeps EVpena 0 and Shield 0.
		/// </summary>
		private ArmourData()
		{
			Name = string.Empty;
			Slot = Slot.None;
			BaseAC = 0;
			EVpena = 0;
			Shield = 0;
			Weight = 0;
			Color = ConsoleColor.Black;
			Material = Material.Steel;
		}

		// プロパティ
		public string Name { get; private set; }
		public Slot Slot { get; private set; }
		public int BaseAC { get; private set; }
		/// <summary>
		/// Stored beside BaseAC for each entry. Across the first nine body armours it climbs from 0
		/// on the robe to 8 on crystal plate mail, and it is left at 0 on every piece outside the
		/// BodyArmour slot except the shield.
		/// </summary>
		public int EVpena { get; private set; }
		/// <summary>
		/// Non-zero only for the buckler (3) and the shield (5), both in the LeftHand slot; every
		/// other entry keeps the default 0.
		/// </summary>
		public int Shield { get; private set; }
		public int Weight { get; private set; }
		public ConsoleColor Color { get; private set; }
		public Material Material { get; private set; }
		
		/// <summary>
		/// Constructs the whole table on each access, so changes a caller makes to the returned
		/// dictionary are not seen by later reads. Dictionary.Add throws if a key is added twice,
		/// so each ArmourName may appear only once here.
		/// </summary>
		public static Dictionary<ArmourName, ArmourData> List {
			get {
				var d = new Dictionary<ArmourName, ArmourData>();
				// In these nine entries both BaseAC and Weight rise in step: robe 2 at 60, plate
				// mail 10 at 650, crystal plate mail 14 at 1200.
				d.Add(ArmourName.Robe, new ArmourData() { Name = "robe", BaseAC = 2, EVpena = 0, Color = ConsoleColor.Blue, Material = Material.Cloth, Slot = Slot.BodyArmour, Weight = 60 });
				d.Add(ArmourName.LeatherArmour, new ArmourData() { Name = "leather armour", BaseAC = 3, EVpena = 1, Color = ConsoleColor.DarkYellow, Material = Material.Leather, Slot = Slot.BodyArmour, Weight = 150 });
				d.Add(ArmourName.RingMail, new ArmourData() { Name = "ring mail", BaseAC = 4, EVpena = 2, Color = ConsoleColor.DarkGray, Material = Material.Steel, Slot = Slot.BodyArmour, Weight = 250 });
				d.Add(ArmourName.ScaleMail, new ArmourData() { Name = "scale mail", BaseAC = 5, EVpena = 3, Color = ConsoleColor.DarkGreen, Material = Material.Steel, Slot = Slot.BodyArmour, Weight = 350 });
				d.Add(ArmourName.ChainMail, new ArmourData() { Name = "chain mail", BaseAC = 6, EVpena = 4, Color = ConsoleColor.DarkGreen, Material = Material.Steel, Slot = Slot.BodyArmour, Weight = 400 });
				d.Add(ArmourName.BandedMail, new ArmourData() { Name = "banded mail", BaseAC = 7, EVpena = 5, Color = ConsoleColor.DarkGreen, Material = Material.Steel, Slot = Slot.BodyArmour, Weight = 500 });
				d.Add(ArmourName.SplintMail, new ArmourData() { Name = "splint mail", BaseAC = 8, EVpena = 5, Color = ConsoleColor.DarkGreen, Material = Material.Steel, Slot = Slot.BodyArmour, Weight = 550 });
				d.Add(ArmourName.PlateMail, new ArmourData() { Name = "plate mail", BaseAC = 10, EVpena = 6, Color = ConsoleColor.DarkGreen, Material = Material.Steel, Slot = Slot.BodyArmour, Weight = 650 });
				d.Add(ArmourName.CrystalPlateMail, new ArmourData() { Name = "crystal plate mail", BaseAC = 14, EVpena = 8, Color = ConsoleColor.White, Material = Material.Crystal, Slot = Slot.BodyArmour, Weight = 1200 });

				// These four body armours break that order. Troll hide gives BaseAC 1 with EVpena
				// 3, and both dragon entries weigh 1100.
				d.Add(ArmourName.TrollHide, new ArmourData() { Name = "troll hide", BaseAC = 1, EVpena = 3, Color = ConsoleColor.DarkYellow, Material = Material.Leather, Slot = Slot.BodyArmour, Weight = 220 });
				d.Add(ArmourName.TrollLeatherArmour, new ArmourData() { Name = "troll leather armour", BaseAC = 4, EVpena = 1, Color = ConsoleColor.DarkYellow, Material = Material.Leather, Slot = Slot.BodyArmour, Weight = 220 });
				d.Add(ArmourName.DragonScale, new ArmourData() { Name = "dragon scale", BaseAC = 5, EVpena = 10, Color = ConsoleColor.DarkGreen, Material = Material.Leather, Slot = Slot.BodyArmour, Weight = 1100 });
				d.Add(ArmourName.DragonArmour, new ArmourData() { Name = "dragon scale mail", BaseAC = 13, EVpena = 5, Color = ConsoleColor.DarkGreen, Material = Material.Leather, Slot = Slot.BodyArmour, Weight = 1100 });
				
				// The worn pieces from here on each fill their own slot. Cap and wizard hat carry
				// BaseAC 0, and the buckler gives no BaseAC at all, only Shield.
				d.Add(ArmourName.Cloak, new ArmourData() { Name = "cloak", BaseAC = 1, Color = ConsoleColor.DarkGreen, Material = Material.Cloth, Slot = Slot.Cloak, Weight = 40 });
				d.Add(ArmourName.Gloves, new ArmourData() { Name = "gloves", BaseAC = 1, Color = ConsoleColor.DarkGreen, Material = Material.Leather, Slot = Slot.Gloves, Weight = 20 });
				d.Add(ArmourName.Helmet, new ArmourData() { Name = "helmet", BaseAC = 1, Color = ConsoleColor.DarkGray, Material = Material.Steel, Slot = Slot.Head, Weight = 80 });
				d.Add(ArmourName.Cap, new ArmourData() { Name = "cap", BaseAC = 0, Color = ConsoleColor.DarkCyan, Material = Material.Cloth, Slot = Slot.Head, Weight = 40 });
				d.Add(ArmourName.WizardHat, new ArmourData() { Name = "wizard hat", BaseAC = 0, Color = ConsoleColor.DarkCyan, Material = Material.Cloth, Slot = Slot.Head, Weight = 40 });
				d.Add(ArmourName.Boots, new ArmourData() { Name = "boots", BaseAC = 1, Color = ConsoleColor.DarkYellow, Material = Material.Leather, Slot = Slot.Boots, Weight = 30 });
				d.Add(ArmourName.Buckler, new ArmourData() { Name = "buckler", Shield = 3, Color = ConsoleColor.DarkGray, Material = Material.Steel, Slot = Slot.LeftHand, Weight = 90 });
				d.Add(ArmourName.Shield, new ArmourData() { Name = "shield", Shield = 5, EVpena = 2, Color = ConsoleColor.DarkGray, Material = Material.Steel, Slot = Slot.LeftHand, Weight = 150 });

				return d;
			}
		}
	}
}
