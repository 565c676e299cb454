/*
 * Xunit tests that play whole scripted games through Driver, one player command per check. Each
 * test builds a fresh game from a fixed seed, usually the bare Arena room with the player at
 * (37,10) and floor inside x 31..43, y 8..12. It then writes creature statuses directly so hits,
 * kills and saves no longer hang on dice. Driver.Keys swaps in new console keys and runs the game
 * until they run out, returning only what was drawn during that call. The "Game" collection keeps
 * these tests from running in parallel, because Game, Rand and the console are static and shared.
 * Tests that count Score.txt lines delete the file first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace MonoRogue.Tests
{
	// One test for each job the game offers a player, with the keys its help lists.
	[Collection("Game")]
	public class JobTests
	{
		/// <summary>
		/// The script gives an empty line, then a line of two spaces, then a 26-letter name; the
		/// assertions show that neither blank entry becomes the name and that only the first 16
		/// letters are kept. The trailing spaces page past the opening messages.
		/// </summary>
		[Fact]
		public void NewGameAsksANameAndBuildsTheFirstFloor()
		{
			Driver.Start(1, "\n  \nabcdefghijklmnopqrstuvwxyz\n    ");
			Player player = Game.Player;
			Level level = Driver.Level;

			Assert.Equal("abcdefghijklmnop", player.Name);
			Assert.Equal(1, level.Depth);
			Assert.Same(level.UpStair, player.UnderFoot);
			Assert.Equal(TerrainType.DownStair, level.DownStair.Terrain.Type);
			Assert.Contains(Driver.Floors, f => f.Terrain.IsDoor);
			Assert.Contains(Driver.Floors, f => f.HasItem);
			Assert.Contains(Driver.Floors, f => f.Creature is Monster);
			// rooms and corridors join the up stairs to the down stairs through doors
			var seen = new HashSet<Floor> { level.UpStair };
			// Breadth-first search from the up stair over the neighbour in every Direction,
			// entering any floor that can be stepped on or is a door, so closed doors still count
			// as passages.
			var todo = new Queue<Floor>(seen);
			while (todo.Count > 0)
			{
				Floor floor = todo.Dequeue();
				foreach (Direction dir in Enum.GetValues(typeof(Direction)))
				{
					Floor next = Utility.NextFloor(dir, floor.P, level);
					// HashSet.Add returns false for a floor already seen, so each floor is queued
					// at most once and the search ends.
					if ((next.Terrain.StepIn() || next.Terrain.IsDoor) && seen.Add(next))
						todo.Enqueue(next);
				}
			}
			Assert.Contains(level.DownStair, seen);
			string screen = Driver.Screen.ToString();
			Assert.Contains("Welcome abcdefghijklmnop!", screen);
			// With no job chosen, the status line shows the Warrior job with STR 18.
			Assert.Contains(" abcdefghijklmnop the Warrior STR:18", screen);
			Assert.Contains(" 1F Level 1 exp:0 $:0 HP:", screen);
		}

		/// <summary>
		/// Walls lie on x 30 and 44 and on y 7 and 13 around the player. "l" steps right to 38, and
		/// "7" steps diagonally up-left to (37,9). With a closed door at (33,9), the run "H" stops
		/// at 34, right beside it. "J" runs down to 12, the last floor row, and "j" then moves into
		/// the wall and leaves Y unchanged.
		/// </summary>
		[Fact]
		public void MoveAndRunStopAtWallsAndClosedDoors()
		{
			Player player = Driver.Arena(2);
			Driver.Keys("l");
			Assert.Equal(38, player.X);
			Driver.Keys("7");
			Assert.Equal(new[] { 37, 9 }, new[] { player.X, player.Y });
			Driver.Level.Floor(33, 9).ChangeTerrain(new Door(DoorType.Vertical, false, false));
			Driver.Keys("H");
			Assert.Equal(34, player.X);
			Driver.Keys("J");
			Assert.Equal(new[] { 34, 12 }, new[] { player.X, player.Y });
			Driver.Keys("j");
			Assert.Equal(12, player.Y);
		}

		/// <summary>
		/// Zero dodging makes the attack land, and zero HP lets one hit kill. Experience starts at
		/// 9 so that the kill's reward reaches 11 and the Level 2 message appears. The space after
		/// "l" pages the messages.
		/// </summary>
		[Fact]
		public void MovingIntoAMonsterAttacksKillsAndGainsALevel()
		{
			Player player = Driver.Arena(3);
			Monster rat = Driver.Spawn("sewer rat", 1, 0);
			rat.Status[CreatureStatus.CurrentDodging] = 0;
			rat.Status[CreatureStatus.CurrentHP] = 0;
			player.Status[CreatureStatus.Experience] = 9;

			string screen = Driver.Keys("l ");

			Assert.False(Driver.At(1, 0).HasCreature);
			Assert.Contains("hero attacks sewer rat", screen);
			Assert.Contains("sewer rat is dead", screen);
			Assert.Equal(11, player.Status[CreatureStatus.Experience]);
			Assert.Equal(2, player.Status[CreatureStatus.Level]);
			Assert.Contains("hero is now Level 2!", screen);
		}

		/// <summary>
		/// The ant starts four floors away. The player's zero HP and dodging mean its first hit
		/// kills. The 16 waits give it time to walk up, and the 8 spaces page through the grave and
		/// score screens. Assert.Single shows the death, the grave and the score line each happen
		/// once even though keys are left over.
		/// </summary>
		[Fact]
		public void MonstersWalkUpAttackAndKillThePlayer()
		{
			File.Delete("Score.txt");
			Player player = Driver.Arena(4);
			Monster ant = Driver.Spawn("soldier ant", 4, 0);
			player.Status[CreatureStatus.CurrentDodging] = 0;
			player.Status[CreatureStatus.CurrentHP] = 0;

			string screen = Driver.Keys(new string('.', 16) + new string(' ', 8));

			Assert.Equal(player.X + 1, ant.X);
			Assert.Matches("soldier ant (bites|attacks) hero", screen);
			Assert.Single(Regex.Matches(screen, "You are killed by soldier ant"));
			Assert.Single(Regex.Matches(screen, "R E S T"));
			Assert.Contains("killed by soldier ant at 1F", screen);
			Assert.Single(File.ReadAllLines("Score.txt"));
			Assert.Contains("killed by soldier ant at 1F", File.ReadAllText("Score.txt"));
		}

		/// <summary>
		/// A closed door lies to the right, a door below (its third argument is read back as
		/// Hidden), and a dart trap to the left.
		/// </summary>
		[Fact]
		public void OpenCloseAndSearch()
		{
			Player player = Driver.Arena(5);
			Floor door = Driver.At(1, 0);
			door.ChangeTerrain(new Door(DoorType.Vertical, false, false));
			Floor hiddenDoor = Driver.At(0, 1);
			hiddenDoor.ChangeTerrain(new Door(DoorType.Horizon, false, true));
			Floor trap = Driver.At(-1, 0);
			trap.ChangeTerrain(new Trap(0, TrapType.Trap_Dart));

			// Walking into a closed door does not open it, so the player stays on 37.
			Driver.Keys("l");
			Assert.Equal(37, player.X);
			// "o" and "c" take a direction key, here "l" for the door on the right.
			Driver.Keys("ol");
			Assert.True(((Door)door.Terrain).Opened);
			Assert.Equal("opened door", door.ShowName);
			Driver.Keys("cl");
			Assert.False(((Door)door.Terrain).Opened);
			Assert.Equal('+', door.Terrain.DrawInfo.ConsoleChar);

			Assert.Equal('#', hiddenDoor.Terrain.DrawInfo.ConsoleChar);
			// A Dex of 200 makes one search find the hidden door, and the same "s" also reveals
			// the trap as '^'.
			player.Status[CreatureStatus.Temp_Dex] = 200;
			Driver.Keys("s");
			Assert.False(((Door)hiddenDoor.Terrain).Hidden);
			Assert.Equal('+', hiddenDoor.Terrain.DrawInfo.ConsoleChar);
			Assert.Equal('^', trap.Terrain.DrawInfo.ConsoleChar);
			Assert.Equal("Dart Trap", trap.ShowName);
		}

		[Fact]
		public void TrapsFireTheirEffect()
		{
			Player player = Driver.Arena(6);
			Floor fire = Driver.At(1, 0);
			fire.ChangeTerrain(new Trap(0, TrapType.Trap_Fire));
			string screen = Driver.Keys("l ");
			// Both messages are matched exactly as the game prints them.
			Assert.Contains("Frame bolt hits hero", screen);
			Assert.Contains("hero is hit by fire.", screen);
			Assert.True(player.Status[CreatureStatus.CurrentHP] < player.Status[CreatureStatus.MaxHP]);
			Assert.Equal("Fire Trap", fire.ShowName);

			// After the first step the player stands on 38, so the teleport trap sits at 39;
			// landing anywhere else proves it fired.
			Driver.At(1, 0).ChangeTerrain(new Trap(0, TrapType.Trap_Teleport));
			Driver.Keys("l ");
			Assert.NotEqual(39, player.X);

			// The trap-door case needs a new game on the same seed, because the player has already
			// been teleported.
			player = Driver.Arena(6);
			Driver.At(1, 0).ChangeTerrain(new Trap(0, TrapType.Trap_Door));
			screen = Driver.Keys("l ");
			Assert.Contains("hero have fallen through a trap door!", screen);
			Assert.Equal(2, Driver.Level.Depth);
			// After falling, the player must belong to the new level and stand on one of its
			// floors.
			Assert.Same(Driver.Level, player.CurrentLevel);
			Assert.Same(player, player.UnderFoot.Creature);
		}

		[Fact]
		public void PickUpListAndDropItems()
		{
			Player player = Driver.Arena(7);
			Floor floor = player.UnderFoot;
			Item arrows = Item.Create(WeaponName.Arrow, false);
			// The stack size is read before pickup because the arrows later move between inventory
			// and floor.
			int count = arrows.Data(ItemStatus.Stacks);
			floor.Add(arrows);
			floor.Add(Item.Create(FoodName.Apple));

			// "g" asks about each stack on the floor, so two "y" answers take both the arrows and
			// the apple.
			string screen = Driver.Keys("gyy");
			Assert.Contains("Get " + count + " arrow ? (y/n)", screen);
			Assert.False(floor.HasItem);
			Assert.Equal(2, player.Inventory.Count);

			screen = Driver.Keys("i ");
			char letter = (char)('a' + player.Inventory.IndexOf(arrows));
			Assert.Contains(letter + ") " + count + " arrow", screen);

			// A count before the letter drops only part of a stack: 3 arrows go to the floor as
			// their own stack and count − 3 stay in the inventory.
			Driver.Keys("d3" + letter);
			Assert.Equal(count - 3, arrows.Data(ItemStatus.Stacks));
			Assert.Equal(3, floor.ItemStack.Single().Data(ItemStatus.Stacks));

			// Dropping the rest merges it back into the floor stack, which is why that single
			// stack shows all count arrows again.
			Driver.Keys("d" + letter);
			Assert.DoesNotContain(arrows, player.Inventory);
			Assert.Equal(count + " arrow", floor.ItemStack.Single().ShowName);
		}

		[Fact]
		public void EatAndGoHungry()
		{
			Player player = Driver.Arena(8);
			player.Status[CreatureStatus.Food] = 1500;
			char bread = Driver.Give(Item.Create(FoodName.BreadRation));

			string screen = Driver.Keys("e" + bread);
			Assert.Contains("hero eats bread ration", screen);
			// 1500 plus the bread gives 5900, and the bread leaves the inventory.
			Assert.Equal(5900, player.Status[CreatureStatus.Food]);
			Assert.Empty(player.Inventory);

			// Each food value sits just above a point the following step crosses: 3002 into
			// Hungry, 503 into starving, and 3 into death within two steps.
			player.Status[CreatureStatus.Food] = 3002;
			screen = Driver.Keys("l");
			Assert.Equal(HungryStatus.Hungry, player.Hungry);
			Assert.Contains("hero feels hungry.", screen);

			player.Status[CreatureStatus.Food] = 503;
			screen = Driver.Keys("l");
			Assert.Contains("hero is starving!", screen);

			// The score file is cleared before the starving death writes to it.
			File.Delete("Score.txt");
			player.Status[CreatureStatus.Food] = 3;
			screen = Driver.Keys("ll" + new string(' ', 10));
			Assert.Contains("killed by Starving at 1F", screen);
		}

		[Fact]
		public void UsePotionsScrollsAndWands()
		{
			Player player = Driver.Arena(9);
			char potion = Driver.Give(Item.Create(PotionName.PotionOfGainStrength));
			Driver.Keys("a" + potion);
			// The gain-strength potion raises the Warrior's 18 to 19.
			Assert.Equal(19, player.Status[CreatureStatus.Temp_Str]);
			Assert.Empty(player.Inventory);

			char scroll = Driver.Give(Item.Create(ScrollName.ScrollOfTeleportation));
			string screen = Driver.Keys("a" + scroll + " ");
			Assert.Contains("scroll of teleportation disappears in a puff of smoke!", screen);
			Assert.NotEqual(37, player.X);
			Assert.Empty(player.Inventory);

			// The identify scroll is not used up here and stays as the single item left.
			scroll = Driver.Give(Item.Create(ScrollName.ScrollOfIdentify));
			screen = Driver.Keys("a" + scroll + " ");
			Assert.DoesNotContain("disappears in a puff of smoke!", screen);
			Assert.Single(player.Inventory);

			Driver.Arena(9);
			Monster ogre = Driver.Spawn("ogre", 3, 0);
			ogre.Status[CreatureStatus.CurrentDodging] = 0;
			// Zero dodging and armour make the missile's damage show up in the ogre's HP.
			ogre.Status[CreatureStatus.CurrentArmourClass] = 0;
			double hp = ogre.Status[CreatureStatus.CurrentHP];
			Item wand = Item.Create(WandName.WandOfMagicMissile);
			char letter = Driver.Give(wand);
			int charge = wand.Data(ItemStatus.Charge);
			// After choosing the wand, "+" and "t" pick the target.
			Driver.Keys("a" + letter + "+t");
			Assert.Equal(charge - 1, wand.Data(ItemStatus.Charge));
			Assert.True(ogre.Status[CreatureStatus.CurrentHP] < hp);

			// Lowering the charge by 100 empties the wand, so using it only prints the no-charge
			// message.
			wand.ChangeCharge(-100);
			screen = Driver.Keys("a" + letter);
			Assert.Contains("wand of magic missile has no charge!", screen);
		}

		[Fact]
		public void WearWieldTakeOffAndListEquipment()
		{
			Player player = Driver.Arena(10);
			Item sword = Item.Create(WeaponName.LongSword, false);
			Driver.Give(sword);
			// The inventory holds one item at a time here, so it is always letter "a".
			Driver.Keys("wa");
			Assert.Same(sword, player.ItemSlot[Slot.RightHand]);
			Assert.Empty(player.Inventory);

			Driver.Give(Item.Create(WeaponName.GiantClub, false));
			string screen = Driver.Keys("wa");
			Assert.Contains("giant club is too heavy for hero!", screen);
			// Items that could not be equipped stay in the inventory and are cleared so the next
			// one is again "a".
			player.Inventory.Clear();

			Item shield = Item.Create(ArmourName.Shield, false);
			Driver.Give(shield);
			Driver.Keys("wa");
			Assert.Same(shield, player.ItemSlot[Slot.LeftHand]);

			Driver.Give(Item.Create(WeaponName.Bow, false));
			screen = Driver.Keys("wa");
			// The bow is refused while the sword and shield fill both hands, and the sword stays
			// in place.
			Assert.Contains("hero needs third arm to equip it!", screen);
			Assert.Same(sword, player.ItemSlot[Slot.RightHand]);
			player.Inventory.Clear();

			// "I" lists every slot, showing "(None)" for the empty ones.
			screen = Driver.Keys("I ");
			Assert.Contains("a)  (RightHand) long sword (2d5)", screen);
			Assert.Contains("b)   (LeftHand) shield", screen);
			Assert.Contains("(Head)     (None)", screen);

			Driver.Keys("Ta");
			Assert.Null(player.ItemSlot[Slot.RightHand]);
			Assert.Contains(sword, player.Inventory);
			player.Inventory.Clear();

			Item cursed = Item.Create(WeaponName.Dagger, false);
			// A cursed dagger can be wielded, but "Ta" then fails and it stays in the right hand.
			cursed.Curse();
			Driver.Give(cursed);
			screen = Driver.Keys("wa");
			Assert.Contains("Oops! It feels deathly cold!", screen);
			screen = Driver.Keys("Ta");
			Assert.Contains("Hmmm, it seems to be cursed.", screen);
			Assert.Same(cursed, player.ItemSlot[Slot.RightHand]);

			Item[] rings = { Item.Create(RingName.RingOfEvasion), Item.Create(RingName.RingOfSeeInvisible), Item.Create(RingName.RingOfConstitution) };
			foreach (Item ring in rings)
			{
				// The curse is removed so that a ring can be swapped out later.
				ring.RemoveCurse();
				Driver.Give(ring);
				// The first two rings fill the right and left ring slots. The third asks which
				// ring to switch, and "b" replaces the left one, which sends rings[1] back to the
				// inventory.
				screen = Driver.Keys(ring == rings[2] ? "wab" : "wa");
			}
			Assert.Contains("Select Ring to Switch", screen);
			Assert.Same(rings[0], player.ItemSlot[Slot.RightRing]);
			Assert.Same(rings[2], player.ItemSlot[Slot.LeftRing]);
			Assert.Contains(rings[1], player.Inventory);
		}

		[Fact]
		public void QuiverAndFireAtAMonster()
		{
			Player player = Driver.Arena(11);
			Monster ogre = Driver.Spawn("ogre", 4, 0);
			// The ogre is put to sleep so that it stays put as a target four floors away.
			ogre.SetState(CreatureState.Sleep, 1000, true);
			ogre.Status[CreatureStatus.CurrentDodging] = 0;
			ogre.Status[CreatureStatus.CurrentArmourClass] = 0;
			double hp = ogre.Status[CreatureStatus.CurrentHP];
			Item darts = Item.Create(WeaponName.Dart, false);
			int count = darts.Data(ItemStatus.Stacks);
			Driver.Give(darts);

			Driver.Keys("Qa");
			Assert.Same(darts, player.ItemSlot[Slot.Quiver]);
			Assert.Empty(player.Inventory);

			// "f" fires from the quiver and "t" picks the target. One dart leaves the stack and
			// lands on the ogre's floor.
			string screen = Driver.Keys("ft");
			Assert.Contains("hero throws dart to ogre", screen);
			Assert.True(ogre.Status[CreatureStatus.CurrentHP] < hp);
			Assert.Equal(count - 1, darts.Data(ItemStatus.Stacks));
			Assert.Equal("dart", ogre.UnderFoot.ItemStack.Single().BaseItemName);
		}

		[Fact]
		public void RestUntilHealedAndWait()
		{
			Player player = Driver.Arena(12);
			player.Status[CreatureStatus.CurrentHP] = 5;
			// "R" rests until HP is back at MaxHP.
			Driver.Keys("R");
			Assert.Equal(player.Status[CreatureStatus.MaxHP], player.Status[CreatureStatus.CurrentHP]);

			double time = Game.CurrentTime;
			Driver.Keys("..");
			// Each wait costs 100 game time, so two waits add 200; the times are compared to 3
			// decimal places.
			Assert.Equal(time + 200, Game.CurrentTime, 3);

			player.Status[CreatureStatus.CurrentHP] = 5;
			// With a sleeping newt in view, resting does not continue, so HP stays below 6.
			Driver.Spawn("newt", 5, 0).SetState(CreatureState.Sleep, 1000, true);
			Driver.Keys("R");
			Assert.True(player.Status[CreatureStatus.CurrentHP] < 6);
		}

		[Fact]
		public void StairsDownUpAndOut()
		{
			File.Delete("Score.txt");
			Player player = Driver.Start(13);
			Level first = Driver.Level;
			Driver.MoveTo(player, first.DownStair);
			// The player is confused before going down, and the stairs are still taken.
			player.SetState(CreatureState.Confuse, 1000, true);
			string screen = Driver.Keys(">");
			Assert.Equal(2, Driver.Level.Depth);
			Assert.Same(Driver.Level.UpStair, player.UnderFoot);
			Assert.Contains(" 2F Level 1", screen);

			// Going back up returns the same Level object, with the player on its down stair.
			Driver.Keys("<");
			Assert.Same(first, Driver.Level);
			Assert.Same(first.DownStair, player.UnderFoot);

			Driver.MoveTo(player, first.UpStair);
			// Answering "n" at the escape prompt keeps the game going, so no grave is drawn.
			screen = Driver.Keys("<n");
			Assert.Contains("Really Escape From the Dungeon ? (y/n)", screen);
			Assert.DoesNotContain("R E S T", screen);
			screen = Driver.Keys("<y  ");
			Assert.Contains("escaped with no amulet.", screen);

			// The second game escapes carrying the amulet, 1000 gold and 5000 experience, which
			// produces the win line and this score.
			player = Driver.Start(13);
			player.Inventory.Add(Item.Create(AmuletName.AmuletOfYender));
			player.Inventory.Add(Item.Create(1000));
			player.Status[CreatureStatus.Experience] = 5000;
			screen = Driver.Keys("<y   ");
			Assert.Contains("You escaped with Amulet of Yender!", screen);
			Assert.Contains("Score : 5000000000", screen);
			Assert.Contains("win the game", File.ReadAllText("Score.txt"));
		}

		[Fact]
		public void HelpMenuLookAndRedraw()
		{
			Player player = Driver.Arena(14);
			Monster newt = Driver.Spawn("newt", 2, 0);
			newt.SetState(CreatureState.Sleep, 1000, true);

			// The two spaces page through the help and then close it.
			string screen = Driver.Keys("?  ");
			Assert.Contains("Ctrl-Q(quit) or X : quit the game", screen);
			Assert.Contains("Ctrl-R(ReDraw) :redraw the screen", screen);
			Assert.Contains("Press any key to close the help", screen);

			// From the assertions, Enter opens the command menu, "jj" moves its cursor down to
			// d(drop), and Enter chooses it.
			screen = Driver.Keys("\njj\n");
			Assert.Contains("---> d(drop)", screen);
			Assert.Contains("Select the Item to Drop", screen);

			// In look mode the sleeping newt is shown first with its HP bar, and then a floor
			// square after "l".
			screen = Driver.Keys("x+l");
			Assert.Contains("newt HP[**********] (decide the target with t/./enter)", screen);
			Assert.Contains("floor (decide the target with t/./enter)", screen);

			// \x12 is Ctrl-R; a full redraw prints two blank rows, each Level.Width + 2 wide.
			screen = Driver.Keys("\x12");
			Assert.Contains(new string(' ', Level.Width + 2) + "\n" + new string(' ', Level.Width + 2), screen);
		}

		[Fact]
		public void QuitShowsTheGraveAndKeepsTheScores()
		{
			File.Delete("Score.txt");
			// The script uses Ctrl-Q (\x11) and then "Y" to confirm; the second run uses "X"
			// instead.
			string script = "hero\n    \x11Y  ";
			string screen = Driver.Main(script);
			Assert.Contains("Really Quit the Game ? (Y/n)", screen);
			Assert.Contains("Quit the Game at 1F", screen);
			Assert.Contains(" * 001 : 0000000000000000 : hero Level1 Warrior Quit the Game at 1F", screen);

			// The second run finds the first run's score line. The '*' marks the current game,
			// which is listed as 001 ahead of the older equal score.
			screen = Driver.Main(script.Replace("\x11", "X"));
			Assert.Contains(" * 001 : 0000000000000000 : hero Level1 Warrior Quit the Game at 1F", screen);
			Assert.Contains("   002 : 0000000000000000 : hero Level1 Warrior Quit the Game at 1F", screen);
			Assert.Equal(2, File.ReadAllLines("Score.txt").Length);
		}

		[Fact]
		public void TheFloorSpawnsMonstersEvery30000()
		{
			Player player = Driver.Arena(16);
			// The huge dodging keeps the player alive among spawned monsters. At 100 per wait, 290
			// waits stay below time 30000 and 310 more pass it.
			player.Status[CreatureStatus.CurrentDodging] = 10000;
			Driver.Keys(new string('.', 290));
			Assert.True(Game.CurrentTime < 30000);
			Assert.Equal(0, Driver.Monsters);
			Driver.Keys(new string('.', 310));
			Assert.True(Game.CurrentTime > 30000);
			Assert.NotEqual(0, Driver.Monsters);
		}

		[Fact]
		public void DebugKeys()
		{
			// KeyScript is used because its keys carry the Ctrl+Shift flags that reach the debug
			// commands. The four spaces page the opening messages.
			var keys = new KeyScript();
			for (int i = 0; i < 4; i++)
				keys.Add(' ', ConsoleKey.Spacebar, false, false);
			Player player = Driver.Arena(16, keys);
			Monster jackal = Driver.Spawn("jackal", 3, 0);
			jackal.SetState(CreatureState.Sleep, 1000, true);
			jackal.Status[CreatureStatus.CurrentHP] = 50;

			// Ctrl+Shift+B followed by the target key "t" takes the jackal from 50 HP to −50 or
			// below.
			keys.Add('B', ConsoleKey.B, true, true).Add('t', ConsoleKey.T, false, false);
			Driver.Run();
			Assert.True(jackal.Status[CreatureStatus.CurrentHP] <= -50);

			keys.Add('F', ConsoleKey.F, true, true);
			Driver.Run();
			Assert.Equal(0, player.Status[CreatureStatus.DamageBonus]);

			keys.Add('I', ConsoleKey.I, true, true);
			Driver.Run();
			Assert.True(player.IsState(CreatureState.Invisible));
			Assert.True(player.IsState(CreatureState.Haste));

			keys.Add('P', ConsoleKey.P, true, true).Add(' ', ConsoleKey.Spacebar, false, false);
			// Ctrl+Shift+P prints the position, and the space pages that message.
			Assert.Contains("Current Position is (37,10)", Driver.Run());

			keys.Add('T', ConsoleKey.T, true, true);
			Driver.Run();
			Assert.NotEqual(new[] { 37, 10 }, new[] { player.X, player.Y });

			keys.Add('L', ConsoleKey.L, true, true);
			string screen = Driver.Run();
			Floor down = Driver.Level.DownStair;
			// After Ctrl+Shift+L, the down stair's whole row must appear on screen exactly as each
			// floor's top drawing.
			string row = new string(Driver.Floors.Where(f => f.Y == down.Y).Select(f => f.TopCharacter.DrawInfo.ConsoleChar).ToArray());
			Assert.Contains(row, screen);

			// Ctrl+Shift with the '>' key (OemPeriod) goes down a floor.
			keys.Add('>', ConsoleKey.OemPeriod, true, true);
			Driver.Run();
			Assert.Equal(2, Driver.Level.Depth);
		}
	}
}
