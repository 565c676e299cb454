/*
 * Describes each wand kind: its name, look, material, starting charges and effect. List builds a
 * fresh dictionary of new WandData objects on every read, so a change to one instance's Charge is
 * not seen through a later read. Each entry supplies only Activate_main, and the shared Activate
 * wrapper built in the constructor spends a charge before calling it.
 */
using System;
using System.Collections.Generic;

namespace MonoRogue
{
	public class WandData
	{
		/// <summary>
		/// Activate is the wrapper to call; Activate_main is the wand's own effect.
		/// </summary>
		public ItemActivate Activate;
		public ItemActivate Activate_main;
		
		private WandData()
		{
			// These are defaults for the entries in List; every entry overrides Material to Wooden
			// and restates Color and Weight.
			this.Name = String.Empty;
			this.Weight = 10;
			this.Color = System.ConsoleColor.DarkGray;
			this.Material = Material.Steel;
			// The wrapper reads this.Activate_main when it runs, not when it is built, which lets
			// the object initializers in List set Activate_main after this constructor has
			// finished.
			this.Activate = (user, item) =>
			{
				// An empty wand shows a message and returns false without touching the charge or
				// calling the effect; otherwise one charge is spent first, and an identified wand
				// has SetName called after the change.
				if(item.Data(ItemStatus.Charge) == 0)
				{
					Game.SendMessage(item.ShowName + " has no charge!", true);
					return false;
				}
				item.ChangeCharge(-1);
				if(item.IdentState == IdentState.Identified)
				{
					item.SetName();
				}
				return this.Activate_main(user, item);
			};
		}
		
		public string Name
		{
			get;
			private set;
		}
		public int Weight
		{
			get;
			private set;
		}
		public ConsoleColor Color
		{
			get;
			private set;
		}
		public Material Material
		{
			get;
			private set;
		}
		public int Charge
		{
			get;
			set;
		}
		public int ChargeDice
		{
			get;
			set;
		}
		public int MaxCharge
		{
			get;
			private set;
		}
		
		public static Dictionary<WandName, WandData> List
		{
			get
			{
				Dictionary<WandName, WandData> list = new Dictionary<WandName, WandData>();
				list.Add(WandName.WandOfHealing, new WandData{
				         Name = "wand of healing", Color = ConsoleColor.DarkGray, Weight = 10,
				         Material = Material.Wooden, Charge = 4, ChargeDice = 4,
				         Activate_main = (user, item) => {
				         	// The bonus is Temp_Int divided by 6 and truncated: Temp_Int 14 gives
				         	// 2, so this call uses Rand.Dice(3, 12).
				         	int bonus = (int)(user.Status[CreatureStatus.Temp_Int] / 6.0);
				         	user.Fire(Attribute.Healing, 100, Rand.Dice(3, 10 + bonus), false, true);
				         	return true;
				         }});
				list.Add(WandName.WandOfInvisible, new WandData{
				         Name = "wand of invisible", Color = ConsoleColor.DarkGray, Weight = 10,
				         Material = Material.Wooden, Charge = 3, ChargeDice = 3,
				         Activate_main = (user, item) => {
				         	int bonus = (int)(user.Status[CreatureStatus.Temp_Int] / 6.0);
				         	user.Fire(Attribute.Invisible, 100, Rand.Dice(2, 6 + bonus), false, true);
				         	return true;
				         }});
				list.Add(WandName.WandOfHaste, new WandData{
				         Name = "wand of haste", Color = ConsoleColor.DarkGray, Weight = 10,
				         Material = Material.Wooden, Charge = 3, ChargeDice = 3,
				         Activate_main = (user, item) => {
				         	int bonus = (int)(user.Status[CreatureStatus.Temp_Int] / 6.0);
				         	user.Fire(Attribute.Haste, 100, Rand.Dice(2, 6 + bonus), false, true);
				         	return true;
				         }});
				list.Add(WandName.WandOfTeleport, new WandData{
				         Name = "wand of teleport", Color = ConsoleColor.DarkGray, Weight = 10,
				         Material = Material.Wooden, Charge = 4, ChargeDice = 4,
				         Activate_main = (user, item) => {
				         	// Teleport takes no intelligence bonus and always passes 10.
				         	user.Fire(Attribute.Teleport, 100, 10, false, true);
				         	return true;
				         }});
				list.Add(WandName.WandOfMagicMissile, new WandData{
				         Name = "wand of magic missile", Color = ConsoleColor.DarkGray, Weight = 10,
				         Material = Material.Wooden, Charge = 6, ChargeDice = 10,
				         Activate_main = (user, item) => {
				         	int bonus = (int)(user.Status[CreatureStatus.Temp_Int] / 6.0);
				         	// Fire and cold pass true then false for Fire's last two arguments,
				         	// healing, invisibility, haste and teleport pass false then true, and
				         	// magic missile passes false for both.
				         	user.Fire(Attribute.None, 100, Rand.Dice(2, 6 + bonus), false, false);
				         	return true;
				         }});
				list.Add(WandName.WandOfFire, new WandData{
				         Name = "wand of fire", Color = ConsoleColor.DarkGray, Weight = 10,
				         Material = Material.Wooden, Charge = 3, ChargeDice = 8,
				         Activate_main = (user, item) => {
				         	int bonus = (int)(user.Status[CreatureStatus.Temp_Int] / 6.0);
				         	user.Fire(Attribute.Fire, 100, Rand.Dice(6, 10 + bonus), true, false);
				         	return true;
				         }});
				list.Add(WandName.WandOfCold, new WandData{
				         Name = "wand of cold", Color = ConsoleColor.DarkGray, Weight = 10,
				         Material = Material.Wooden, Charge = 3, ChargeDice = 8,
				         Activate_main = (user, item) => {
				         	int bonus = (int)(user.Status[CreatureStatus.Temp_Int] / 6.0);
				         	user.Fire(Attribute.Cold, 100, Rand.Dice(6, 10 + bonus), true, false);
				         	return true;
				         }});
				return list;
			}
		}
	}
}
