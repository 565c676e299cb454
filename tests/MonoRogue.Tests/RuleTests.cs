/*
 * Xunit tests for the rules the scripted games rest on: dice, level building over 27 floors,
 * monster breeding, the monster data file, item creation and naming, item effects, and monster
 * attacks. They also cover how console keys are decoded and how scores are listed. Most tests
 * build a game through Driver from a fixed seed, set statuses directly so chance plays no part,
 * then check state or screen text. Two tests reach Level's private rooms field and AllRoomConected
 * method through reflection. Some tests write Score.txt themselves, and all share the serial
 * "Game" collection with the other game tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace MonoRogue.Tests
{
	// The rules the jobs rest on: dice, floors, monster data and kinds, items, keys and scores.
	[Collection("Game")]
	public class RuleTests
	{
		/// <summary>
		/// Seed 7 is set, and 600 rolls of Dice(6) must show every face from 1 to 6 and no other
		/// value.
		/// </summary>
		[Fact]
		public void DiceStayInRangeAndRepeatFromASeed()
		{
			Rand.Initialize(7);
			var rolls = Enumerable.Range(0, 600).Select(i => Rand.Dice(6)).ToList();
			Assert.Equal(Enumerable.Range(1, 6), rolls.Distinct().OrderBy(n => n));
			// A die with fewer than 1 side returns 1, so Dice(3, 0) sums three 1s to 3.
			Assert.Equal(1, Rand.Dice(0));
			Assert.Equal(1, Rand.Dice(-4));
			Assert.Equal(3, Rand.Dice(3, 0));
			Assert.All(Enumerable.Range(0, 100).Select(i => Rand.Dice(2, 6)), n => Assert.InRange(n, 2, 12));
			// Reseeding with the same value must replay the same 600 rolls.
			Rand.Initialize(7);
			Assert.Equal(rolls, Enumerable.Range(0, 600).Select(i => Rand.Dice(6)));
		}

		[Fact]
		public void TwentySevenFloorsKeepTheirWallsAndStairsAndTheAmuletLiesOnTheLast()
		{
			Player player = Driver.Start(30);
			// The spaces answer any prompts shown while descending.
			Console.SetIn(new Script(new string(' ', 500)));
			while (Driver.Level.Depth < 27)
				Game.CurrentDungeon.DownStair(player);
			foreach (Level level in Game.CurrentDungeon.LevelList)
			{
				var floors = level.FloorList.SelectMany(list => list).ToList();
				// Every floor on the outer edge of every level must block stepping, so nothing can
				// walk off the map.
				Assert.All(floors.Where(f => f.X == 0 || f.Y == 0 || f.X == Level.Width - 1 || f.Y == Level.Height - 1), f => Assert.False(f.Terrain.StepIn()));
				Assert.Equal(TerrainType.UpStair, level.UpStair.Terrain.Type);
				Assert.Equal(TerrainType.DownStair, level.DownStair.Terrain.Type);
				bool amulet = floors.Any(f => f.ItemStack.Any(i => i.BaseItemName == "amulet of Yender"));
				// The amulet lies only on depth 27: the check fails if it is missing there or
				// present anywhere else.
				Assert.Equal(level.Depth == 27, amulet);
			}
		}

		[Fact]
		public void TheFirstFloorOnlyBreedsMonstersOfLevelOneOrLess()
		{
			Driver.Arena(31);
			var levels = new HashSet<int>();
			// Monster.Create without a name picks a kind. 150 picks on free normal floors at depth
			// 1 must yield only levels 0 and 1, and both must appear.
			foreach (Floor floor in Driver.Floors.Where(f => f.Terrain.Type == TerrainType.NormalFloor && !f.HasCreature).Take(150).ToList())
				levels.Add((int)Monster.Create(Driver.Level, floor).Status[CreatureStatus.Level]);
			Assert.Equal(new[] { 0, 1 }, levels.OrderBy(n => n));
		}

		[Fact]
		public void MonDataHoldsEveryKindTheGameHandles()
		{
			string[] lines = File.ReadAllLines("MonData.txt");
			// Each line of MonData.txt has 24 comma-separated fields, and the first field counts
			// up 0, 1, 2 … in line order.
			Assert.All(lines, line => Assert.Equal(24, line.Split(',').Length));
			Assert.Equal(Enumerable.Range(0, lines.Length), lines.Select(line => int.Parse(line.Split(',')[0])));
			var monsters = MonsterData.List.Values.ToList();
			// MonsterData.List must load one entry per line.
			Assert.Equal(lines.Length, monsters.Count);
			// All flags are ORed together, so each listed flag must be used by at least one
			// monster.
			MonsterFlags flags = monsters.Aggregate(MonsterFlags.None, (all, m) => all | m.Flags);
			foreach (MonsterFlags flag in new[] { MonsterFlags.Bat, MonsterFlags.Gridbug, MonsterFlags.Mold, MonsterFlags.Mimic, MonsterFlags.Dragon,
				MonsterFlags.Humanoid, MonsterFlags.KoboldWeapon, MonsterFlags.GoblinWeapon, MonsterFlags.GnomeWeapon, MonsterFlags.OrcGear,
				MonsterFlags.DwarfGear, MonsterFlags.ElfGear, MonsterFlags.OgreWeapon, MonsterFlags.CentaurWeapon, MonsterFlags.Normal,
				MonsterFlags.ASleep, MonsterFlags.Invisible, MonsterFlags.Regeneration })
				Assert.True((flags & flag) == flag, flag.ToString());
			// Each listed attack attribute must occur in some monster's attacks, and some attack
			// must be a counter-attack.
			var attacks = monsters.SelectMany(m => m.Attacks).ToList();
			foreach (Attribute attribute in new[] { Attribute.StealGold, Attribute.StealItem, Attribute.Poison, Attribute.Fire, Attribute.Cold,
				Attribute.Elec, Attribute.Acid, Attribute.Paralysis, Attribute.Fear, Attribute.Nether })
				Assert.Contains(attacks, a => a.Attribute == attribute);
			Assert.Contains(attacks, a => (a.Type & AttackType.CounterAttack) == AttackType.CounterAttack);
			// The monster levels must span from 1 or below to 27 or above.
			Assert.Contains(monsters, m => m.Level <= 1);
			Assert.Contains(monsters, m => m.Level >= 27);
			Assert.All(monsters, m => Assert.True(m.BaseSpeed > 0 && m.MaxHP > 0, m.Name));
		}

		[Fact]
		public void HumanoidsCarryTheGearOfTheirKind()
		{
			Driver.Arena(32);
			var gear = new Dictionary<string, string[]>
			{
				{ "dwarf", new[] { "pick axe", "crossbow", "battle axe", "mattock" } },
				{ "woodland-elf", new[] { "dagger", "bow", "broad sword", "short sword" } },
				{ "hill orc", new[] { "mace", "broad sword", "flail", "short sword" } },
				{ "ogre", new[] { "giant club" } },
				{ "gnome", new[] { "spear", "glaive", "halberd", "flail" } },
				{ "forest centaur", new[] { "bow" } },
			};
			// Kinds are spawned in the row above the player from x−6 rightwards (31, 32, …), all
			// inside the room. Each one's right-hand weapon must be one of those listed for its
			// kind.
			int x = -6;
			foreach (var pair in gear)
			{
				Monster monster = Driver.Spawn(pair.Key, x++, -1);
				Assert.Contains(monster.ItemSlot[Slot.RightHand].BaseItemName, pair.Value);
			}
		}

		[Fact]
		public void EveryItemNameHasItsData()
		{
			Driver.Start(33);
			// Every value of every item-name enum must create an item of the right type or with
			// the right name prefix.
			foreach (WeaponName name in Enum.GetValues(typeof(WeaponName)))
				Assert.Equal(ItemType.Weapon, Item.Create(name).Itemtype);
			foreach (ArmourName name in Enum.GetValues(typeof(ArmourName)))
				Assert.Equal(ItemType.Armors, Item.Create(name).Itemtype);
			foreach (FoodName name in Enum.GetValues(typeof(FoodName)))
				Assert.Equal(ItemType.Food, Item.Create(name).Itemtype);
			foreach (ScrollName name in Enum.GetValues(typeof(ScrollName)))
				Assert.StartsWith("scroll of ", Item.Create(name).BaseItemName);
			foreach (PotionName name in Enum.GetValues(typeof(PotionName)))
				Assert.StartsWith("potion of ", Item.Create(name).BaseItemName);
			foreach (WandName name in Enum.GetValues(typeof(WandName)))
				Assert.StartsWith("wand of ", Item.Create(name).BaseItemName);
			foreach (RingName name in Enum.GetValues(typeof(RingName)))
				Assert.StartsWith("ring of ", Item.Create(name).BaseItemName);
			Assert.Equal("amulet of Yender", Item.Create(AmuletName.AmuletOfYender).BaseItemName);
			// 200 random items check that CreateRandomItem never returns an untyped item.
			for (int i = 0; i < 200; i++)
				Assert.NotEqual(ItemType.None, Item.CreateRandomItem().Itemtype);
		}

		[Fact]
		public void IdentifyingNamesWhatTheItemIs()
		{
			Driver.Start(34);
			Item dagger = Item.Create(WeaponName.Dagger, false);
			// An unidentified dagger shows only its base name. Ident_BUC adds its curse state, and
			// Identify adds dice and bonuses.
			Assert.Equal("dagger", dagger.ShowName);
			Assert.Equal(IdentState.UnIdentified, dagger.IdentState);
			dagger.Ident_BUC();
			Assert.Equal("UnCursed dagger", dagger.ShowName);
			dagger.Identify();
			Assert.True(dagger.Identified);
			Assert.Equal("UnCursed dagger (1d4) (+0,+0)", dagger.ShowName);
		}

		[Fact]
		public void ProtectedArmourIsNotCorroded()
		{
			Player player = Driver.Start(35);
			Item leather = Item.Create(ArmourName.LeatherArmour, false);
			// Acid on plain leather armour lowers its armour bonus from 0 to −1 and marks it
			// corroded.
			leather.GetElement(Attribute.Acid, player);
			Assert.Equal(-1, leather.Data(ItemStatus.ArmourClassBonus));
			Assert.Contains("corroded", leather.ItemEgo);

			Item protectedLeather = Item.Create(ArmourName.LeatherArmour, false);
			// Protected armour keeps a 0 bonus through both acid and fire.
			protectedLeather.ProtectArmor();
			protectedLeather.GetElement(Attribute.Acid, player);
			protectedLeather.GetElement(Attribute.Fire, player);
			Assert.Equal(0, protectedLeather.Data(ItemStatus.ArmourClassBonus));

			// Dragon scale is not corroded even without protection.
			Item scale = Item.Create(ArmourName.DragonScale, false);
			scale.GetElement(Attribute.Acid, player);
			Assert.Equal(0, scale.Data(ItemStatus.ArmourClassBonus));
		}

		[Fact]
		public void FoodStaysWhenTooFullToEat()
		{
			Player player = Driver.Arena(36);
			// With Food at FoodMax, eating is refused and the apple stays in the inventory.
			player.Status[CreatureStatus.Food] = player.Status[CreatureStatus.FoodMax];
			Item apple = Item.Create(FoodName.Apple);
			Driver.Give(apple);
			string screen = Driver.Keys("ea");
			Assert.Contains("hero is too full to eat something.", screen);
			Assert.Contains(apple, player.Inventory);
		}

		[Fact]
		public void EveryPotionDoesWhatItsNameSays()
		{
			// Each potion is paired with a check on the player and on the screen text from its
			// use.
			var checks = new Dictionary<PotionName, Func<Player, string, bool>>
			{
				{ PotionName.PotionOfBlindness, (p, s) => p.IsState(CreatureState.Blind) },
				{ PotionName.PotionOfCureWounds, (p, s) => p.Status[CreatureStatus.CurrentHP] > 2 },
				{ PotionName.PotionOfConfusion, (p, s) => p.IsState(CreatureState.Confuse) },
				{ PotionName.PotionOfGainLevel, (p, s) => p.Status[CreatureStatus.Level] == 2 },
				{ PotionName.PotionOfGainStrength, (p, s) => p.Status[CreatureStatus.Base_Str] == 19 },
				{ PotionName.PotionOfGainIntelligence, (p, s) => p.Status[CreatureStatus.Base_Int] == 19 },
				{ PotionName.PotionOfGainWisdom, (p, s) => p.Status[CreatureStatus.Base_Wiz] == 19 },
				{ PotionName.PotionOfGainDexterity, (p, s) => p.Status[CreatureStatus.Base_Dex] == 19 },
				{ PotionName.PotionOfGainConstitution, (p, s) => p.Status[CreatureStatus.Base_Con] == 19 },
				{ PotionName.PotionOfGainCharisma, (p, s) => p.Status[CreatureStatus.Base_Chr] == 19 },
				{ PotionName.PotionOfHaste, (p, s) => p.IsState(CreatureState.Haste) },
				{ PotionName.PotionOfHalluciation, (p, s) => p.IsState(CreatureState.Halluciation) },
				{ PotionName.PotionOfHealing, (p, s) => p.Status[CreatureStatus.CurrentHP] > 8 },
				{ PotionName.PotionOfLevitation, (p, s) => p.IsState(CreatureState.Levitation) },
				{ PotionName.PotionOfMonsterDetection, (p, s) => Driver.Level.Floor(31, 8).IsDetected },
				{ PotionName.PotionOfParalysis, (p, s) => s.Contains("hero feel paralyzed !") },
				{ PotionName.PotionOfPoison, (p, s) => p.IsState(CreatureState.Poison) },
				{ PotionName.PotionOfRestoreAbility, (p, s) => p.Status[CreatureStatus.Temp_Str] == 18 },
				{ PotionName.PotionOfSeeInvisible, (p, s) => p.IsState(CreatureState.SeeInvisible) },
				{ PotionName.PotionOfSlow, (p, s) => p.IsState(CreatureState.Slow) },
				{ PotionName.PotionOfWater, (p, s) => s.Contains("This tastes like water.") },
			};
			// The count must match PotionName, so adding a potion fails this test until it has a
			// check.
			Assert.Equal(Enum.GetValues(typeof(PotionName)).Length, checks.Count);
			foreach (var check in checks)
			{
				// Each potion gets a fresh arena. HP 1 lets healing show as a rise, Temp_Str 10
				// lets restore ability show as a return to 18, and a sleeping newt in the corner
				// at (31,8) gives detection something to find.
				Player player = Driver.Arena(37);
				player.Status[CreatureStatus.CurrentHP] = 1;
				player.Status[CreatureStatus.Temp_Str] = 10;
				Monster.Create(Driver.Level, Driver.Level.Floor(31, 8), "newt").SetState(CreatureState.Sleep, 1000, true);
				Driver.Give(Item.Create(check.Key));
				// "a" applies, the second "a" picks the only item, and the space pages the result.
				string screen = Driver.Keys("aa ");
				Assert.True(check.Value(player, screen), check.Key.ToString());
				Assert.Empty(player.Inventory);
			}
		}

		[Fact]
		public void ScrollsDoWhatTheirNamesSay()
		{
			// Each entry runs setup first and returns the check to run after reading. The food and
			// gold cases drop their item at (31,8) before the scroll is read.
			var checks = new Dictionary<ScrollName, Func<Player, Monster, Func<bool>>>
			{
				{ ScrollName.ScrollOfIdentify, (p, m) => () => p.ItemSlot[Slot.RightHand].Identified },
				{ ScrollName.ScrollOfEnchantWeapon, (p, m) => () => p.ItemSlot[Slot.RightHand].Data(ItemStatus.HitBonus) == 1 },
				{ ScrollName.ScrollOfEnchantArmour, (p, m) => () => p.ItemSlot[Slot.BodyArmour].Data(ItemStatus.ArmourClassBonus) == 1 },
				{ ScrollName.ScrollOfProtectArmor, (p, m) => () => p.ItemSlot[Slot.BodyArmour].Data(ItemStatus.ProtectAcid) == 1 },
				{ ScrollName.ScrollOfRemoveCurse, (p, m) => () => !p.ItemSlot[Slot.BodyArmour].Cursed },
				{ ScrollName.ScrollOfSleepMonster, (p, m) => () => m.Status[CreatureStatus.T_Sleep] > 1000 },
				{ ScrollName.ScrollOfPanicMonster, (p, m) => () => m.IsState(CreatureState.Confuse) },
				{ ScrollName.ScrollOfCauseFear, (p, m) => () => m.IsState(CreatureState.Fear) },
				{ ScrollName.ScrollOfAggravateMonster, (p, m) => () => !m.IsState(CreatureState.Sleep) },
				{ ScrollName.ScrollOfSleep, (p, m) => () => p.Status[CreatureStatus.T_Paralyze] > 0 || Driver.Screen.ToString().Contains("hero feel paralyzed !") },
				{ ScrollName.ScrollOfMagicMapping, (p, m) => () => Driver.Level.Floor(30, 7).IsDetected },
				{ ScrollName.ScrollOfCreateMonster, (p, m) => () => Driver.Monsters == 2 },
				{ ScrollName.ScrollOfFoodDetection, (p, m) =>
					{
						Driver.Level.Floor(31, 8).Add(Item.Create(FoodName.Apple));
						return () => Driver.Level.Floor(31, 8).IsDetected;
					} },
				{ ScrollName.ScrollOfGoldDetction, (p, m) =>
					{
						// Given Driver.Give(Item.Create(500)) lowering the player's gold in the
						// thief test, Item.Create with a number makes gold, here 7.
						Driver.Level.Floor(31, 8).Add(Item.Create(7));
						return () => Driver.Level.Floor(31, 8).IsDetected;
					} },
			};
			foreach (var check in checks)
			{
				// Each scroll gets a fresh arena with a cursed robe, a dagger in hand and a
				// sleeping jackal next to the player.
				Player player = Driver.Arena(38);
				Item robe = Item.Create(ArmourName.Robe, false);
				robe.Curse();
				player.ItemSlot[Slot.BodyArmour] = robe;
				player.ItemSlot[Slot.RightHand] = Item.Create(WeaponName.Dagger, false);
				Monster jackal = Driver.Spawn("jackal", 1, 0);
				jackal.SetState(CreatureState.Sleep, 1000, true);
				Func<bool> done = check.Value(player, jackal);
				Driver.Give(Item.Create(check.Key));
				// The third "a" answers any item prompt the scroll opens, and the space pages its
				// messages.
				string screen = Driver.Keys("aaa ");
				// CreateMonster is judged by 2 monsters on the level: the jackal and the new one.
				Assert.True(done(), check.Key.ToString());
				Assert.Contains("disappears in a puff of smoke!", screen);
				Assert.Empty(player.Inventory);
			}
		}

		[Fact]
		public void WandBeamsReachTheMonster()
		{
			var checks = new Dictionary<WandName, Func<Monster, int, bool>>
			{
				{ WandName.WandOfHaste, (m, x) => m.IsState(CreatureState.Haste) },
				{ WandName.WandOfInvisible, (m, x) => m.IsState(CreatureState.Invisible) },
				{ WandName.WandOfTeleport, (m, x) => m.X != x },
				{ WandName.WandOfHealing, (m, x) => m.Status[CreatureStatus.CurrentHP] > 1 },
				{ WandName.WandOfFire, (m, x) => m.Status[CreatureStatus.CurrentHP] < 1 },
				{ WandName.WandOfCold, (m, x) => m.Status[CreatureStatus.CurrentHP] < 1 },
			};
			foreach (var check in checks)
			{
				Player player = Driver.Arena(39);
				// Both sides' Temp_Int values are set before each wand use.
				player.Status[CreatureStatus.Temp_Int] = 3;
				Monster ogre = Driver.Spawn("ogre", 3, 0);
				ogre.SetState(CreatureState.Sleep, 1000, true);
				ogre.Status[CreatureStatus.CurrentDodging] = 0;
				ogre.Status[CreatureStatus.Temp_Int] = 0;
				// At 1 HP, healing shows as HP above 1, and fire or cold as HP below 1.
				ogre.Status[CreatureStatus.CurrentHP] = 1;
				int x = ogre.X;
				Driver.Give(Item.Create(check.Key));
				Driver.Keys("aat ");
				// The teleport check compares the ogre's X with where it stood before.
				Assert.True(check.Value(ogre, x), check.Key.ToString());
			}

			Player hero = Driver.Arena(39);
			hero.Status[CreatureStatus.Temp_Int] = 3;
			// Every floor outside the walled arena becomes wall. After the teleport wand, the ogre
			// is still three floors right and neither "resisted" nor "teleported away" is printed.
			foreach (Floor floor in Driver.Floors.Where(f => f.X < 30 || f.X > 44 || f.Y < 7 || f.Y > 13))
				floor.ChangeTerrain(Terrain.Create(TerrainType.Wall_Nodir));
			Monster stuck = Driver.Spawn("ogre", 3, 0);
			stuck.SetState(CreatureState.Sleep, 1000, true);
			stuck.Status[CreatureStatus.Temp_Int] = 0;
			Driver.Give(Item.Create(WandName.WandOfTeleport));
			string stay = Driver.Keys("aat ");
			Assert.Equal(hero.X + 3, stuck.X);
			Assert.DoesNotContain("resisted", stay);
			Assert.DoesNotContain("teleported away", stay);

			Driver.Arena(39);
			Monster target = Driver.Spawn("ogre", 3, 0);
			target.SetState(CreatureState.Sleep, 1000, true);
			target.Status[CreatureStatus.CurrentDodging] = 0;
			// With 1000 HP the ogre survives fire, so the hit message can be read.
			target.Status[CreatureStatus.CurrentHP] = 1000;
			Driver.Give(Item.Create(WandName.WandOfFire));
			Assert.Contains("ogre is hit by fire.", Driver.Keys("aat "));
			// An armour class of 1000 turns the next hit into "but no damage", and the hit-by-fire
			// line is left out.
			target.Status[CreatureStatus.CurrentArmourClass] = 1000;
			string screen = Driver.Keys("aat ");
			Assert.Contains("but no damage.", screen);
			Assert.DoesNotContain("ogre is hit by fire.", screen);
		}

		[Fact]
		public void ThievesStealAndTeleportAway()
		{
			Player player = Driver.Arena(40);
			player.Status[CreatureStatus.CurrentDodging] = 0;
			// The player holds 500 gold. A Dex of 100 on the thief and zero dodging on the player
			// make the theft happen within one wait.
			Driver.Give(Item.Create(500));
			Monster leprechaun = Driver.Spawn("leprechaun", 1, 0);
			leprechaun.Status[CreatureStatus.Temp_Dex] = 100;
			string screen = Driver.Keys(".    ");
			Assert.True(player.Gold < 500);
			Assert.Contains("The thief flees laughing!", screen);
			// After stealing, the leprechaun ends at least 5 floors from the player.
			Assert.True(Utility.Distance(player.P, leprechaun.P) >= 5);

			player = Driver.Arena(40);
			player.Status[CreatureStatus.CurrentDodging] = 0;
			Item apple = Item.Create(FoodName.Apple);
			Driver.Give(apple);
			Monster nymph = Driver.Spawn("nymph", 1, 0);
			// The nymph is woken by setting its sleep counter to 0, and the stolen apple ends up
			// in its own inventory.
			nymph.Status[CreatureStatus.T_Sleep] = 0;
			nymph.Status[CreatureStatus.Temp_Dex] = 100;
			Driver.Keys(". ");
			Assert.Empty(player.Inventory);
			Assert.Contains(apple, nymph.Inventory);
		}

		[Fact]
		public void MoldsAndFloatingEyesStrikeBack()
		{
			Player player = Driver.Arena(41);
			player.Status[CreatureStatus.CurrentDodging] = 0;
			Monster mold = Driver.Spawn("brown mold", 1, 0);
			mold.Status[CreatureStatus.CurrentHP] = 1000;
			mold.Status[CreatureStatus.CurrentDodging] = 0;
			// The mold has to stay quiet while the player waits. Only after "hero attacks brown
			// mold" may it touch back with cold.
			string screen = Driver.Keys(".l ");
			Assert.DoesNotContain("brown mold touches hero", screen.Substring(0, screen.IndexOf("hero attacks brown mold")));
			Assert.Contains("brown mold touches hero", screen);
			Assert.Contains("hero is hit by cold.", screen);

			player = Driver.Arena(41);
			player.Status[CreatureStatus.CurrentDodging] = 0;
			Monster eye = Driver.Spawn("floating eye", 1, 0);
			eye.Status[CreatureStatus.CurrentHP] = 1000;
			eye.Status[CreatureStatus.CurrentDodging] = 0;
			screen = Driver.Keys("l ");
			// Hitting the floating eye paralyses the player.
			Assert.Contains("hero feel paralyzed !", screen);
		}

		[Fact]
		public void DragonsBreatheAndArchersShootFromAfar()
		{
			Player player = Driver.Arena(42);
			player.Status[CreatureStatus.MaxHP_base] = 1000;
			// Equipment is recalculated after raising MaxHP_base, and only then is HP set to 1000,
			// so the player survives the breath.
			player.CalcurateEquipments();
			player.Status[CreatureStatus.CurrentHP] = 1000;
			player.Status[CreatureStatus.CurrentDodging] = 0;
			Monster dragon = Driver.Spawn("red dragon", 5, 0);
			dragon.Status[CreatureStatus.T_Sleep] = 0;
			Driver.Keys(".");
			// After one wait the player has lost more than 50 HP while the dragon stays five
			// floors away, so the damage came from range.
			Assert.True(player.Status[CreatureStatus.CurrentHP] < 950);
			Assert.Equal(player.X + 5, dragon.X);

			player = Driver.Arena(42);
			player.Status[CreatureStatus.MaxHP_base] = 1000;
			player.CalcurateEquipments();
			player.Status[CreatureStatus.CurrentDodging] = 0;
			Monster centaur = Driver.Spawn("forest centaur", 5, 0);
			// The centaur's quiver stack is counted before the waits, so each arrow shot lowers
			// it.
			Item arrows = centaur.ItemSlot[Slot.Quiver];
			int count = arrows.Data(ItemStatus.Stacks);
			string screen = Driver.Keys(new string('.', 12));
			Assert.Contains("forest centaur shoots hero with bow", screen);
			Assert.True(arrows.Data(ItemStatus.Stacks) < count);
		}

		[Fact]
		public void GridBugsNeverMoveOrStrikeAslant()
		{
			Player player = Driver.Arena(43);
			Monster bug = Driver.Spawn("grid bug", 1, 1);
			string screen = Driver.Keys(".");
			Assert.DoesNotContain("grid bug bites", screen);
			Assert.DoesNotContain("grid bug miss", screen);
			// The grid bug starts diagonally adjacent. After one wait it has not attacked, and it
			// stands orthogonally next to the player (distance |dx| + |dy| = 1).
			Assert.Equal(1, Math.Abs(bug.X - player.X) + Math.Abs(bug.Y - player.Y));
		}

		[Fact]
		public void InvisibleMonstersAreCalledIt()
		{
			Player player = Driver.Arena(44);
			player.Status[CreatureStatus.CurrentDodging] = 0;
			Monster phantom = Driver.Spawn("phantom", 1, 0);
			string screen = Driver.Keys("..");
			// An unseen attacker is called "It", and its floor still draws as plain '.'.
			Assert.Contains("It touches hero", screen);
			Assert.Equal('.', Driver.At(1, 0).CurrentDraw.DrawInfo.ConsoleChar);

			player = Driver.Arena(44);
			player.Status[CreatureStatus.CurrentDodging] = 0;
			Item apple = Item.Create(FoodName.Apple);
			Driver.At(1, 0).Add(apple);
			Driver.Spawn("phantom", 1, 0);
			Driver.Keys("..");
			// With an item under the invisible phantom, that floor draws the item.
			Assert.Same(apple, Driver.At(1, 0).CurrentDraw);

			player = Driver.Arena(44);
			player.Status[CreatureStatus.CurrentDodging] = 0;
			Driver.Give(Item.Create(PotionName.PotionOfSeeInvisible));
			Driver.Keys("aa ");
			// After the See Invisible potion, equipment is recalculated before the phantom
			// appears, and it is then named.
			player.CalcurateEquipments();
			Driver.Spawn("phantom", 1, 0);
			Assert.Contains("phantom touches hero", Driver.Keys(".."));
		}

		[Fact]
		public void RunningStopsWhenAMonsterIsInView()
		{
			Player player = Driver.Arena(45);
			// A sleeping newt at (−5,2) is in view, so the run "L" stops after one step on 38.
			Driver.Spawn("newt", -5, 2).SetState(CreatureState.Sleep, 1000, true);
			Driver.Keys("L");
			Assert.Equal(38, player.X);

			player = Driver.Arena(45);
			// At Dex 0 the dart trap at (−3,1) is not noticed, so the run "H" carries on to 31,
			// the last floor before the west wall.
			player.Status[CreatureStatus.Temp_Dex] = 0;
			Driver.At(-3, 1).ChangeTerrain(new Trap(0, TrapType.Trap_Dart));
			Driver.Keys("H");
			Assert.Equal(31, player.X);
		}

		[Fact]
		public void RoomsJoinedThroughLeftOrUpLinksAreReached()
		{
			Driver.Start(47);
			// The private rooms grid is read by reflection, and every link is cleared.
			var rooms = (Room[,])Driver.Level.GetType().GetField("rooms", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Driver.Level);
			foreach (Room room in rooms)
				foreach (Direction dir in room.Connected.Keys.ToList())
					room.Connected[dir] = false;
			// Pairs of [x,y] room indexes walk a snake through a 3x3 grid:
			// (0,0)(1,0)(1,1)(0,1)(0,2)(1,2)(2,2)(2,1)(2,0). The path includes links going left
			// and up.
			int[] path = { 0, 0, 1, 0, 1, 1, 0, 1, 0, 2, 1, 2, 2, 2, 2, 1, 2, 0 };
			for (int i = 0; i + 3 < path.Length; i += 2)
			{
				// Each step links both rooms. For i = 0, dx = 1 and dy = 0, so (0,0) is linked in
				// direction DiffToDir(1,0) and (1,0) back in direction DiffToDir(−1,0). Eight
				// links join the nine rooms.
				int dx = path[i + 2] - path[i], dy = path[i + 3] - path[i + 1];
				rooms[path[i], path[i + 1]].Connected[Utility.DiffToDir(dx, dy)] = true;
				rooms[path[i + 2], path[i + 3]].Connected[Utility.DiffToDir(-dx, -dy)] = true;
			}
			var allRoomConected = Driver.Level.GetType().GetMethod("AllRoomConected", BindingFlags.NonPublic | BindingFlags.Instance);
			Assert.True((bool)allRoomConected.Invoke(Driver.Level, null));
		}

		[Fact]
		public void MonsterMessagesShowBeforeTheirMore()
		{
			Player player = Driver.Arena(46);
			player.Status[CreatureStatus.CurrentDodging] = 0;
			Driver.Spawn("jackal", 1, 0);
			string screen = Driver.Keys(".");
			// The bite message must be the last thing drawn before the -more- prompt.
			Assert.EndsWith("jackal bites hero -more-", screen.TrimEnd());
		}

		[Fact]
		public void ConsoleInput2ReadsTheKeysReadKeyMisses()
		{
			// Thirteen characters are given but only twelve are read, so the final "Y" is never
			// read.
			Console.SetIn(new StringReader("><?.,+09\n\x11\x12" + "aY"));
			var input = new ConsoleInput2();
			var keys = Enumerable.Range(0, 12).Select(i => input.InputChar()).ToList();
			// '>', '<' and '?' decode to the period, comma and Oem2 keys with Shift. '+' carries
			// Shift as well, '\n' becomes Enter, and \x11 and \x12 become Q and R.
			Assert.Equal(new[] { ConsoleKey.OemPeriod, ConsoleKey.OemComma, ConsoleKey.Oem2, ConsoleKey.OemPeriod, ConsoleKey.OemComma, ConsoleKey.OemPlus,
				ConsoleKey.D0, ConsoleKey.D9, ConsoleKey.Enter, ConsoleKey.Q, ConsoleKey.R, ConsoleKey.A }, keys.Select(k => k.Key).ToArray());
			Assert.Equal(new[] { true, true, true, false, false, true, false, false, false, false, false, false },
				keys.Select(k => (k.Modifiers & ConsoleModifiers.Shift) != 0).ToArray());
			// The Ctrl-Q key carries only the Control modifier.
			Assert.Equal(ConsoleModifiers.Control, keys[9].Modifiers);
			Assert.Equal(9, Utility.ConsoleInputToInt(keys[7]));
			Assert.Equal('a', Utility.ConsoleInputToChar(keys[11]));
		}

		[Fact]
		public void ScoresAreListedHighestFirst()
		{
			// Each score line holds a 16-digit score, the text and a last field. The "old,bold"
			// entry shows that a comma inside the text is kept as part of it.
			File.WriteAllLines("Score.txt", new[] { "0000000000000020,old,bold Level2 Warrior killed by jackal at 1F,x", "0000000000000500,best Level4 Warrior killed by ogre at 3F,x" });
			string screen = Driver.Main("hero\n    \x11Y  ");
			int best = screen.IndexOf("   001 : 0000000000000500 : best");
			int old = screen.IndexOf("   002 : 0000000000000020 : old,bold Level2 Warrior killed by jackal at 1F");
			int now = screen.IndexOf(" * 003 : 0000000000000000 : hero");
			// Entries are listed from highest score to lowest, so this quit game with score 0
			// comes third, marked with '*', and all three lines are kept in the file.
			Assert.True(0 <= best && best < old && old < now);
			Assert.Equal(3, File.ReadAllLines("Score.txt").Length);

			// With 25 stored scores of 1 to 25, the highest, p25, is listed as 001.
			File.WriteAllLines("Score.txt", Enumerable.Range(1, 25).Select(i => i.ToString("d16") + ",p" + i + " Level1 Warrior Quit the Game at 1F,x"));
			screen = Driver.Main("hero\n    \x11Y  ");
			Assert.Contains("   001 : 0000000000000025 : p25", screen);
		}
	}
}
