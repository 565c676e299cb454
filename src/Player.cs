/*
 * Runs the player's side of a console roguelike: each call to DoAction redraws the screen, takes
 * one key and routes it by its Shift and Control modifiers to a handler that moves, fights,
 * manages items, doors or stairs, or shows menus. Keys come either from the console or from
 * _keyStack, a queue that Shift-runs, repeated resting and the Enter menu fill for later turns.
 * Handlers that spend time call SetTurn, and DoAction checks NextTime afterwards to see whether
 * any time passed. The file also draws the two-line status bar and raises the level from
 * experience, using a fixed threshold table.
 */
using System;
using System.Collections.Generic;

namespace MonoRogue
{
	public class Player: Creature
	{
		/// <summary>
		/// Keys to replay on coming turns before the console is read. Entries are taken from index
		/// 0 and appended at the end, so it works as a FIFO queue; it is emptied when GetDamaged is
		/// set, which stops a run or rest as soon as the player is hurt.
		/// </summary>
		List<ConsoleKeyInfo> _keyStack;

		/// <summary>
		/// Both constructors end by calling Initiallize, so starting stats are always rolled fresh
		/// after the base Creature is built.
		/// </summary>
		public Player(Level level, Floor floor, DrawInfo drawinfo, CharacterType type)
			: base(level, floor, drawinfo, type)
		{
			Initiallize();
		}

		/// <summary>
		/// Name is assigned before Initiallize because Initiallize copies it into ShowName.
		/// </summary>
		public Player(Level level, Floor floor, string name)
			: base(level, floor, new DrawInfo('@', ConsoleColor.White, ConsoleColor.Black, (int)TileNum.Player), CharacterType.Player)
		{
			Name = name;
			Initiallize();
		}

		public PlayerClass ClassName { get; private set; }

		/// <summary>
		/// Resets the player to a level 1 warrior: every attribute has base and temporary values of
		/// 18, HP is rolled, MP and food are filled, and derived values are recomputed from
		/// whatever is already equipped.
		/// </summary>
		public override void Initiallize()
		{
			Status[CreatureStatus.Base_Str] = Status[CreatureStatus.Temp_Str] = 18;
			Status[CreatureStatus.Base_Int] = Status[CreatureStatus.Temp_Int] = 18;
			Status[CreatureStatus.Base_Wiz] = Status[CreatureStatus.Temp_Wiz] = 18;
			Status[CreatureStatus.Base_Dex] = Status[CreatureStatus.Temp_Dex] = 18;
			Status[CreatureStatus.Base_Con] = Status[CreatureStatus.Temp_Con] = 18;
			Status[CreatureStatus.Base_Chr] = Status[CreatureStatus.Temp_Chr] = 18;
			Status[CreatureStatus.Level] = 1;
			Status[CreatureStatus.MaxMP] = 3;
			Status[CreatureStatus.HitDice] = 10;
			Status[CreatureStatus.MaxHP] = 0;

			Status[CreatureStatus.MaxHP_base] = 0;
			// Food starts at 80% of FoodMax, for example 1000 gives 800. FoodMax must already be
			// set at this point, because it is only read here.
			Status[CreatureStatus.Food] = Status[CreatureStatus.FoodMax] * 0.8;
			// MaxHP_base was just set to 0, so the loop runs at least once. Any 3d10 roll below 15
			// is rerolled, so starting HP is always between 15 and 30.
			while (Status[CreatureStatus.MaxHP_base] < 15) {
				Status[CreatureStatus.MaxHP_base] = Rand.Dice(3, 10);
			}
			Status[CreatureStatus.MaxHP] = Status[CreatureStatus.CurrentHP] = Status[CreatureStatus.MaxHP_base];

			Status[CreatureStatus.CurrentMP] = Status[CreatureStatus.MaxMP];
			Status[CreatureStatus.BaseArmourClass] = 0;
			Status[CreatureStatus.BaseDodging] = 10;
			// A new queue drops any keys still pending from before the reset.
			_keyStack = new List<ConsoleKeyInfo>();
			ShowName = Name;
			ClassName = PlayerClass.Warrior;
			Searching = false;
			GetDamaged = false;

			// Items that are already worn are identified, so their real names show in the
			// equipment list.
			foreach (KeyValuePair<Slot, Item> pair in ItemSlot) {
				if (pair.Value != null)
					pair.Value.Identify();
			}

			// Runs after every stat is set so that equipment bonuses are applied on top of the
			// fresh base values.
			CalcurateEquipments();
		}

		/// <summary>
		/// One player turn: optional telepathy, redraw, a paralysis check, key selection and
		/// dispatch. Handlers may call DoAction again themselves, for example after a blocked move
		/// or Ctrl-R, so one turn can read several keys.
		/// </summary>
		public override void DoAction()
		{
			// Telepathy marks every monster on the level as detected, whatever the distance or
			// line of sight.
			if (IsState(CreatureState.Telepathy))
			{
				// detect all monster
				foreach (List<Floor> xlist in CurrentLevel.FloorList)
				{
					foreach (Floor floor in xlist)
					{
						if (floor.TopCharacter.Type == CharacterType.Monster)
						{
							floor.Detect(floor.TopCharacter);
						}
					}
				}
			}

			// The screen is redrawn before the paralysis check so it is current even when the turn
			// is skipped.
			Game.Player.CheckLight();
			Game.ShowMessage();
			Game.NormalDraw();
			// While paralysed, one turn passes and no key is read.
			if (Status[CreatureStatus.T_Paralyze] > 0)
			{
				SetTurn(1);
				return;
			}

			// Taking damage cancels every queued key, so a Shift-run or rest ends at once.
			if (GetDamaged)
			{
				_keyStack.Clear();
				GetDamaged = false;
			}

			ConsoleKeyInfo key;
			// The console is read only when nothing is queued. A queued key is replayed without
			// blocking, so a run moves step by step with no new input.
			if (_keyStack.Count == 0)
			{
				Game.Player.CheckLight();
				Game.ShowMessage();
				Game.NormalDraw();
				key = Game.InputChar();
			}
			else
			{
				// The oldest key comes out first, so keys queued in order run in that order.
				key = _keyStack[0];
				_keyStack.RemoveAt(0);
			}

			Game.ClearMessage();

			// Shift with Control is tested first, so a key with both modifiers goes only to the
			// Control-Shift handler and never to the Shift or Control handlers.
			if ((key.Modifiers & ConsoleModifiers.Shift) == ConsoleModifiers.Shift)
			{
				if ((key.Modifiers & ConsoleModifiers.Control) == ConsoleModifiers.Control)
				{
					KeyPressedWithControlShift(key);
				}
				else
				{
					KeyPressedWithShift(key);
				}
			}
			else if ((key.Modifiers & ConsoleModifiers.Control) == ConsoleModifiers.Control)
			{
				KeyPressedWithControl(key);
			}
			else
			{
				KeyPressedWithNone(key);
			}

			// If no handler advanced NextTime, as with unknown keys, Escape or a cancelled menu,
			// the player is passed to Game.SetTurn with 0, so the input costs no game time.
			if (Game.CurrentTime == NextTime)
				Game.SetTurn(0, this);
		}

		/// <summary>
		/// Unmodified keys. The vi letters and the digit or numpad keys map to (dx, dy) with y
		/// growing downward: K and 8 are (0,-1), J and 2 are (0,+1), Y and 7 are (-1,-1).
		/// </summary>
		private void KeyPressedWithNone(ConsoleKeyInfo key)
		{
			switch (key.Key)
			{
				case ConsoleKey.H:
					Move(-1, 0);
					break;
				case ConsoleKey.J:
					Move(0, +1);
					break;
				case ConsoleKey.K:
					Move(0, -1);
					break;
				case ConsoleKey.L:
					Move(+1, 0);
					break;
				case ConsoleKey.Y:
					Move(-1, -1);
					break;
				case ConsoleKey.U:
					Move(+1, -1);
					break;
				case ConsoleKey.B:
					Move(-1, +1);
					break;
				case ConsoleKey.N:
					Move(+1, +1);
					break;
				case ConsoleKey.D7:
				case ConsoleKey.NumPad7:
					Move(-1, -1);
					break;
				case ConsoleKey.D2:
				case ConsoleKey.NumPad2:
					Move(0, +1);
					break;
				case ConsoleKey.D3:
				case ConsoleKey.NumPad3:
					Move(+1, +1);
					break;
				case ConsoleKey.D4:
				case ConsoleKey.NumPad4:
					Move(-1, 0);
					break;
				// The centre key 5 searches around the player, the same as S.
				case ConsoleKey.D5:
				case ConsoleKey.NumPad5:
					Search(true);
					break;
				case ConsoleKey.D6:
				case ConsoleKey.NumPad6:
					Move(+1, 0);
					break;
				case ConsoleKey.D1:
				case ConsoleKey.NumPad1:
					Move(-1, +1);
					break;
				case ConsoleKey.D8:
				case ConsoleKey.NumPad8:
					Move(0, -1);
					break;
				case ConsoleKey.D9:
				case ConsoleKey.NumPad9:
					Move(+1, -1);
					break;
				case ConsoleKey.S:
					Search(true);
					break;
				// Starts the targeting cursor on the player's own floor; the floor Look returns is
				// not used here.
				case ConsoleKey.X:
					Look(UnderFoot);
					break;
				// A offers every activatable item, while E below offers only food.
				case ConsoleKey.A:
					UseItem();
					break;
				case ConsoleKey.D:
					DropItem();
					break;
				case ConsoleKey.E:
					UseItem(ItemType.Food);
					break;
				case ConsoleKey.G:
					GetItem();
					break;
				case ConsoleKey.W:
					Equip();
					break;
				case ConsoleKey.I:
					ShowInventory();
					break;
				case ConsoleKey.O:
					DoorOpen();
					break;
				case ConsoleKey.C:
					DoorClose();
					break;
				case ConsoleKey.F:
					Fire();
					break;
				// '.' waits one turn.
				case ConsoleKey.OemPeriod:
					SetTurn(1);
					break;
				// The menu may queue a key, which the next DoAction replays as if it had been
				// typed.
				case ConsoleKey.Enter:
					SelectActionWithEnter();
					break;
				// These keys fall through with no time spent.
				case ConsoleKey.Escape:
				case ConsoleKey.Spacebar:
					// do nothing
					break;
				default:
					Game.SendMessage("Press '?' to show Help \n");
					break;
			}


		}

		/// <summary>
		/// Shifted keys. Shifted vi letters run: each step that Move reports as successful puts the
		/// same key back in the queue, so the run goes on until Move returns false. Shift-R
		/// likewise rests turn by turn until Rest refuses.
		/// </summary>
		void KeyPressedWithShift(ConsoleKeyInfo key)
		{
			switch (key.Key)
			{
				case ConsoleKey.H:
					if (Move(-1, 0))
						_keyStack.Add(key);
					break;
				case ConsoleKey.J:
					if (Move(0, +1))
						_keyStack.Add(key);
					break;
				case ConsoleKey.K:
					if (Move(0, -1))
						_keyStack.Add(key);
					break;
				case ConsoleKey.L:
					if (Move(+1, 0))
						_keyStack.Add(key);
					break;
				case ConsoleKey.Y:
					if (Move(-1, -1))
						_keyStack.Add(key);
					break;
				case ConsoleKey.U:
					if (Move(+1, -1))
						_keyStack.Add(key);
					break;
				case ConsoleKey.B:
					if (Move(-1, +1))
						_keyStack.Add(key);
					break;
				case ConsoleKey.N:
					if (Move(+1, +1))
						_keyStack.Add(key);
					break;
				case ConsoleKey.R:
					if (Rest())
						_keyStack.Add(key);
					break;
				case ConsoleKey.I:
					ShowEquipments();
					break;
				case ConsoleKey.Q:
					Quiver();
					break;
				// Taking off equipment costs a turn only when something was actually removed.
				case ConsoleKey.T:
					if (TakeOff())
						SetTurn(1);
					break;
				// With Shift, OemPeriod is read as '>' and OemComma as '<'. A turn passes only
				// when the stairs were actually used.
				case ConsoleKey.OemPeriod://>
					if (DownStair())
						SetTurn(1);
					break;
				case ConsoleKey.OemComma: //<
					if (UpStair())
						SetTurn(1);
					break;
				// Shift-X quits, the same as Ctrl-Q.
				case ConsoleKey.X:
					Game.GameQuit();
					break;
				// Oem2 with Shift is read as '?'.
				case ConsoleKey.Oem2:
					ShowHelp();
					break;
				case ConsoleKey.OemMinus:
					break;
				default:
					return;
			}
		}

		/// <summary>
		/// Ctrl-R redraws the whole screen and then calls DoAction again, so the same turn goes on
		/// with a fresh key read.
		/// </summary>
		void KeyPressedWithControl(ConsoleKeyInfo key)
		{
			switch (key.Key)
			{
				case ConsoleKey.R:
					Game.FullDraw();
					DoAction();
					break;
				case ConsoleKey.Q:
					Game.GameQuit();
					break;
				default:
					return;
			}
		}

		/// <summary>
		/// Control-Shift commands: teleport with 30 as its argument, Dispose, Fire with extra
		/// arguments, setting HP to 100000, and adding invisibility and haste. They also include
		/// unchecked descent, a full-map draw and a position readout.
		/// </summary>
		void KeyPressedWithControlShift(ConsoleKeyInfo key)
		{
			switch (key.Key)
			{
				case ConsoleKey.T:
					Spell.TeleportSelf(this, 30);
					break;
				case ConsoleKey.D:
					Dispose();
					break;
				case ConsoleKey.B:
					Fire(Attribute.None, 100, 100);
					break;
				case ConsoleKey.F:
					Status[CreatureStatus.CurrentHP] = 100000;
					Status[CreatureStatus.DamageBonus] = 0;
					break;
				case ConsoleKey.I:
					Status[CreatureStatus.CurrentHP] = 100000;
					Status[CreatureStatus.T_Invisible] += 100;
					SetState(CreatureState.Haste, 10000, true);
					break;
				// DebugDownStair descends without checking the terrain or levitation.
				case ConsoleKey.OemPeriod:
					if (DebugDownStair())
						SetTurn(1);
					break;
				case ConsoleKey.OemComma:
					if (UpStair())
						SetTurn(1);
					break;
				case ConsoleKey.L:
					Game.DebugFullDraw();
					break;
				// Shows the coordinates and waits for a key so the message stays visible.
				case ConsoleKey.P:
					Game.SendMessage("Current Position is (" + X + "," + Y + ")");
					Game.InputChar();
					break;
				// Control-Shift-Space starts another DoAction inside this one.
				case ConsoleKey.Spacebar:
					DoAction();
					break;
				default:
					return;
			}
		}

		/// <summary>
		/// ExperieceTable(level) is the experience needed to leave that level, and the loop allows
		/// several levels at once. For example, a level 1 player with 45 experience passes 10, 20
		/// and 40 and stops at level 4, whose threshold is 80. Levels above 27 return int.MaxValue,
		/// so the loop always ends.
		/// </summary>
		public override void CheckLevelUp()
		{
			while (ExperieceTable((int)Status[CreatureStatus.Level]) <= Status[CreatureStatus.Experience])
			{
				GainLevel();
			}
		}

		/// <summary>
		/// If GainLevel is called without enough experience, experience is first raised to the
		/// current threshold, so CheckLevelUp stays consistent with the new level.
		/// </summary>
		public override void GainLevel()
		{
			if (ExperieceTable((int)Status[CreatureStatus.Level]) > Status[CreatureStatus.Experience])
				Status[CreatureStatus.Experience] = ExperieceTable((int)Status[CreatureStatus.Level]);
			Status[CreatureStatus.Level]++;
			// The d10 HP gain is rerolled until MaxHP_base reaches (new level + 2) * 4. For
			// example, a base of 16 going to level 3 needs 20, so rolls of 1 to 3 are rerolled.
			// The base is always at least (level + 2) * 4, so a gain of 4 or more always meets the
			// next requirement.
			int newMHP = Rand.Dice(10);
			while (Status[CreatureStatus.MaxHP_base] + newMHP < (Status[CreatureStatus.Level] + 2) * 4)
				newMHP = Rand.Dice(10);
			Status[CreatureStatus.MaxHP_base] += newMHP;

			// Every level adds one point of melee damage bonus.
			Status[CreatureStatus.DamageBonus]++;

			// A d6 picks which single base attribute goes up by one.
			switch (Rand.Dice(6))
			{
				case 1:
					Status[CreatureStatus.Base_Str]++;
					break;
				case 2:
					Status[CreatureStatus.Base_Int]++;
					break;
				case 3:
					Status[CreatureStatus.Base_Wiz]++;
					break;
				case 4:
					Status[CreatureStatus.Base_Dex]++;
					break;
				case 5:
					Status[CreatureStatus.Base_Con]++;
					break;
				case 6:
					Status[CreatureStatus.Base_Chr]++;
					break;
			}
			// The derived stats are recomputed so that the raised base attribute and HP take
			// effect.
			CalcurateEquipments();
			Game.SendMessage(Name + " is now Level " + Status[CreatureStatus.Level] + "! \n", false);
		}

		/// <summary>
		/// Calls Search on the neighbouring floor in every Direction value; the Searching flag lets
		/// those floors tell a deliberate search (true) from the passive one Move starts (false).
		/// Each call costs 3 calories and one turn.
		/// </summary>
		private void Search(bool search)
		{
			Searching = search;
			foreach (Direction dir in Enum.GetValues(typeof(Direction)))
			{
				Utility.NextFloor(dir, this).Search(this);
			}
			UseCalorie(3);
			SetTurn(1);
			Searching = false;
		}

		public override bool Move(int xdiff, int ydiff, bool teleport = false)
		{
			// Confusion replaces both offsets with Dice(3) - 2, which is -1, 0 or +1 each, so
			// (0,0) is possible. A teleport is never scrambled.
			if (IsState(CreatureState.Confuse) && !teleport)
			{
				xdiff = Rand.Dice(3) - 2;
				ydiff = Rand.Dice(3) - 2;
			}
			
			bool move = base.Move(xdiff, ydiff, teleport);
			CheckLight();
			
			// On a failed move, bumping into a creature attacks it; otherwise DoAction runs again,
			// so walking into a wall reads a new key. The false return also ends any Shift-run.
			if (!move)
			{
				Direction dir = Utility.DiffToDir(xdiff, ydiff);
				Floor target = Utility.NextFloor(dir, this);
				// The UnderFoot check covers a confused (0,0) move, whose target is the player's
				// own floor.
				if (target.HasCreature && target != UnderFoot)
				{
					DoAttack(target.Creature);
				}
				else
					DoAction();
				return false;
			}
			// 3 energy to move
			UseCalorie(3);
			Search(false);
			// Only the top item (the last in the stack) is named; "and something" is added when
			// more lie beneath it.
			if (UnderFoot.ItemStack.Count != 0)
			{
				List<Item> itemstack = UnderFoot.ItemStack;
				Item item = itemstack[itemstack.Count - 1];
				if (itemstack.Count == 1)
				{
					Game.SendMessage(item.ShowName, true);
				}
				else
				{
					Game.SendMessage(item.ShowName + " and something", true);
				}
			}

			// From here on, returning false does not undo the step. It only tells a Shift-run to
			// stop: on stairs, when starving, when another creature is within sight range 7, or
			// when a visible trap is within range 1.
			if (UnderFoot.Terrain.Type == TerrainType.UpStair || UnderFoot.Terrain.Type == TerrainType.DownStair)
				return false;

			if (Hungry == HungryStatus.Starving)
				return false;

			// Stop by detecting monster
			foreach (List<Floor> floors in CurrentLevel.FloorList)
			{
				foreach (Floor floor in floors)
				{
					// The player's own floor is skipped, so the player never counts as a creature
					// that stops the run.
					if (floor == UnderFoot)
						continue;
					if (floor.HasCreature && Utility.LineOfSight(P, floor.P,7))
						return false;
					if (Utility.LineOfSight(P, floor.P, 1) && floor.Terrain.Type == TerrainType.Trap && !((Trap)floor.Terrain).Hidden)
						return false;
				}
			}
			
			return move;
		}

		/// <summary>
		/// Resting refuses at full HP or while any other creature is within sight range 7;
		/// otherwise it spends one turn. Shift-R requeues itself while this returns true.
		/// </summary>
		public bool Rest()
		{
			if (Status[CreatureStatus.CurrentHP] >= Status[CreatureStatus.MaxHP])
				return false;

			foreach (List<Floor> floors in CurrentLevel.FloorList)
			{
				foreach (Floor floor in floors)
				{
					if(Utility.LineOfSight(P,floor.P,7))
						if (floor.HasCreature && floor != UnderFoot)
							return false;
				}
			}
			SetTurn(1);
			return true;
		}

		/// <summary>
		/// Melee attack. Fear makes the player lose the turn and 3 calories without striking.
		/// </summary>
		public void DoAttack(Creature target)
		{
			if(IsState(CreatureState.Fear))
			{
				Game.SendMessage(ShowName + " fails attack in terror!");
				SetTurn(1);
				UseCalorie(3);
				return;
			}
			// hit formula
			int damage = 0;
			// The hit value is HitBonus + 5 plus the weapon's HitBase and HitBonus, or plus d3
			// bare-handed. Damage is the weapon's dice plus its DamageBonus, or d3 bare-handed,
			// plus the player's DamageBonus. For example, a 2d4 weapon with bonus 1 and player
			// bonus 2 deals 5 to 11.
			int hitDice = (int)Status[CreatureStatus.HitBonus] + 5;
			Item right = ItemSlot[Slot.RightHand];
			if (right != null)
			{
				damage += Rand.Dice(right.Data(ItemStatus.DiceNum), right.Data(ItemStatus.DiceSide));
				damage += right.Data(ItemStatus.DamageBonus);
				hitDice += right.Data(ItemStatus.HitBase) + right.Data(ItemStatus.HitBonus);
			}
			else
			{
				// bare hand
				damage += Rand.Dice(3);
				hitDice += Rand.Dice(3);
			}

			damage += (int)Status[CreatureStatus.DamageBonus];

			// Hit and damage are resolved by the target. Level-up is checked afterwards because
			// the blow may have granted experience.
			target.GetDamage(damage, hitDice, Attribute.None, AttackType.Normal, this);
			// check Exp and HPLevelUp
			CheckLevelUp();
			SetTurn(1);
			// An attack costs 5 calories, against 3 for a move.
			UseCalorie(5);
		}

		/// <summary>
		/// The cursor starts on the next visible monster and the player steers it. A cancelled
		/// selection returns Floor(0,0), so the result is then position (0,0).
		/// </summary>
		public override Position SetTarget()
		{
			return LookNextMonster(UnderFoot).P;
		}

		private bool GetItem()
		{
			// Levitation from either the state or the status value blocks picking anything up.
			if (IsState(CreatureState.Levitation) || Status[CreatureStatus.Levitation] != 0)
			{
				Game.SendMessage(Name + " is far away from the ground!", true);
				return false;
			}
			Floor floor = Game.CurrentDungeon.CurrentLevel.Floor(X, Y);
			if (!floor.HasItem)
				return false;

			// Items are first copied out of floor.Stack so that Get can change the floor's stack
			// without breaking the enumeration.
			List<Item> getItems = new List<Item>();

			foreach (Character character in floor.Stack)
			{
				if (character.Type == CharacterType.Item)
				{
					getItems.Add((Item)character);
				}
			}

			foreach (Item item in getItems)
			{
				// getItems does not change inside the loop. With two or more items each one is
				// offered with a y/n prompt; a lone item is taken without asking.
				if (getItems.Count >= 2)
				{
					Game.SendMessage("Get " + item.ShowName + " ? (y/n)", true);
					ConsoleKeyInfo ckey = Game.InputChar();
					Game.ClearMessage();
					if (ckey.Key == ConsoleKey.Y)
					{
						if (item.Get(this, floor))
						{
							// Show item whether unknown or known
							item.SetName();
							Game.SendMessage(Name + " get " + item.ShowName + ". \n", true);
						}
					}
				}
				else
				{
					if (item.Get(this, floor))
					{
						item.SetName();
						Game.SendMessage(Name + " get " + item.ShowName + ". \n", true);
					}
				}

			}
			// The inventory is sorted after pickup. True is returned whenever the floor held
			// items, even if every prompt was declined.
			Inventory.Sort();
			Game.ShowPlayerMessage();
			return true;
		}


		/// <summary>
		/// Menu of actions. messages and Keys are parallel lists, so index num selects both; they
		/// must keep the same length and order (21 entries each). Confirming queues the matching
		/// key instead of acting directly.
		/// </summary>
		private void SelectActionWithEnter()
		{
			/* Select by Menu */
			List<string> messages = new List<string>();
			List<ConsoleKeyInfo> Keys = new List<ConsoleKeyInfo>();
			messages.Add("a(activate)  :use item                             ");
			messages.Add("c(close)     :close the door next to you           ");
			messages.Add("d(drop)      :drop items. d12a, drop 12 of a.      ");
			messages.Add("e(eat)       :eat item                             ");
			messages.Add("f(fire)      :shoot or throw quivered weapon       ");
			messages.Add("g(get)       :get items under your foot            ");
			messages.Add("i(inventory) :show your inventory                  ");
			messages.Add("o(open)      :open the door next to you            ");
			messages.Add("s(search)    :search for hidden trap or door       ");
			messages.Add("w(wear/wield):equip item                           ");
			messages.Add("x(examine)   :look at the top of target floor      ");
			messages.Add("I(Invenctory):show your equipment                  ");
			messages.Add("Q(Quiver)    :wield ammo or throwing weapon        ");
			messages.Add("R(Rest)      :rest until recover your HP           ");
			messages.Add("T(Take off)  :take off your equipment              ");
			messages.Add("<(Upstair)   :go up Stairs                         ");
			messages.Add(">(DownStair) :go down Stairs                       ");
			messages.Add("C-R(redraw)  :redraw the screen                    ");
			messages.Add("C-Q(quit)    :quit the game                        ");
			messages.Add("?(Show Help) :Show Help                            ");
			messages.Add("Cancel       :do nothing                           ");

			Keys.Add(new ConsoleKeyInfo('a', ConsoleKey.A, false, false, false));
			Keys.Add(new ConsoleKeyInfo('c', ConsoleKey.C, false, false, false));
			Keys.Add(new ConsoleKeyInfo('d', ConsoleKey.D, false, false, false));
			Keys.Add(new ConsoleKeyInfo('e', ConsoleKey.E, false, false, false));
			Keys.Add(new ConsoleKeyInfo('f', ConsoleKey.F, false, false, false));
			Keys.Add(new ConsoleKeyInfo('g', ConsoleKey.G, false, false, false));
			Keys.Add(new ConsoleKeyInfo('i', ConsoleKey.I, false, false, false));
			Keys.Add(new ConsoleKeyInfo('o', ConsoleKey.O, false, false, false));
			Keys.Add(new ConsoleKeyInfo('s', ConsoleKey.S, false, false, false));
			Keys.Add(new ConsoleKeyInfo('w', ConsoleKey.W, false, false, false));
			Keys.Add(new ConsoleKeyInfo('x', ConsoleKey.X, false, false, false));
			Keys.Add(new ConsoleKeyInfo('I', ConsoleKey.I, true, false, false));
			Keys.Add(new ConsoleKeyInfo('Q', ConsoleKey.Q, true, false, false));
			Keys.Add(new ConsoleKeyInfo('R', ConsoleKey.R, true, false, false));
			Keys.Add(new ConsoleKeyInfo('T', ConsoleKey.T, true, false, false));
			Keys.Add(new ConsoleKeyInfo('<', ConsoleKey.OemComma, true, false, false));
			Keys.Add(new ConsoleKeyInfo('>', ConsoleKey.OemPeriod, true, false, false));
			// The ConsoleKeyInfo arguments are char, key, shift, alt and control, so these two
			// entries are Ctrl-R and Ctrl-Q.
			Keys.Add(new ConsoleKeyInfo('R', ConsoleKey.R, false, false, true));
			Keys.Add(new ConsoleKeyInfo('Q', ConsoleKey.Q, false, false, true));
			Keys.Add(new ConsoleKeyInfo('?', ConsoleKey.Oem2, true, false, false));
			// Cancel is Z with every modifier set. Dispatch sends it to the Control-Shift handler,
			// which has no Z case, so it does nothing.
			Keys.Add(new ConsoleKeyInfo('z', ConsoleKey.Z, true, true, true));

			// The selection wraps. Down adds 1 modulo 21; up adds Count - 1, that is 20, so from 0
			// it moves to 20 without going negative.
			int num = 0;
			while (true)
			{
				// A fresh copy is made each pass so that the arrow marks only the current row.
				List<string> show = new List<string>();
				foreach (string s in messages)
				{
					show.Add(s);
				}
				show[num] = "---> " + show[num];
				Game.ShowList(show);
				Game.SendMessage("Press Enter to Decide the Action. (Move jk or 28) \n");
				ConsoleKeyInfo key = Game.InputChar();
				switch (key.Key)
				{
					case ConsoleKey.D2:
					case ConsoleKey.NumPad2:
					case ConsoleKey.J:
						num++;
						num %= messages.Count;
						break;
					case ConsoleKey.D8:
					case ConsoleKey.NumPad8:
					case ConsoleKey.K:
						num += messages.Count - 1;
						num %= messages.Count;
						break;
					// The key is queued and no time passes, so the next DoAction replays it.
					case ConsoleKey.Enter:
						// add action
						_keyStack.Add(Keys[num]);
						Game.NormalDraw();
						return;
					// Any other key closes the menu without choosing.
					default:
						Game.NormalDraw();
						return;
				}
			}
		}

		/// <summary>
		/// Two help pages are shown in turn, each waiting for any key.
		/// </summary>
		private void ShowHelp()
		{
			/* Show Help page & select by Menu */
			List<string> messages = new List<string>();

			messages.Add("                 Help                         ");
			messages.Add("---move---                                    ");
			messages.Add(" y7  k8  u9                                   ");
			messages.Add(" h4  @5  l6                                   ");
			messages.Add(" b1  j2  n3                                   ");
			messages.Add("---other---                                   ");
			messages.Add("Enter             : open the Menu window      ");
			messages.Add("Ctrl-Q(quit) or X : quit the game             ");
			messages.Add("                                              ");

			Game.SendMessage("Press any key to continue. \n", true);

			Game.ShowList(messages);
			Game.InputChar();

			messages.Clear();

			/* Show options and the function */
			messages.Add("a(activate)    :use item                        ");
			messages.Add("c(close)       :close the door next to you      ");
			messages.Add("d(drop)        :drop items. d12a, drop 12 of a. ");
			messages.Add("e(eat)         :eat item                        ");
			messages.Add("f(fire)        :shoot or throw quivered weapon  ");
			messages.Add("g(get)         :get items under your foot       ");
			messages.Add("i(inventory)   :show your inventory             ");
			messages.Add("o(open)        :open the door next to you       ");
			messages.Add("s(search)      :search for hidden trap or door  ");
			messages.Add("w(wear/wield)  :equip item                      ");
			messages.Add("x(examine)     :look at the top of target floor ");
			messages.Add("I(Invenctory)  :show your equipment             ");
			messages.Add("Q(Quiver)      :wield ammo or throwing weapon   ");
			messages.Add("R(Rest)        :rest until recover your HP      ");
			messages.Add("Ctrl-R(ReDraw) :redraw the screen               ");
			messages.Add("T(Take off)    :take off your equipment         ");
			messages.Add("<(Upstair)     :go up Stairs                    ");
			messages.Add(">(DownStair)   :go down Stairs                  ");

			Game.ShowList(messages);
			Game.SendMessage("Press any key to close the help\n");
			Game.InputChar();
			Game.NormalDraw();
		}

		/// <summary>
		/// Returns the first element; an empty list throws ArgumentOutOfRangeException.
		/// </summary>
		private Item SelectItemFromFloor(List<Item> items)
		{
			return items[0];
		}

		public void ShowItemList(List<Item> list)
		{
			ShowItemList(list, "Press any key to close the list\n");
		}

		/// <summary>
		/// Each item is labelled with a letter from its position, so index 0 is 'a'. The selection
		/// handlers subtract 'a' from the typed character to get the same index back. Rows are
		/// padded to 50 characters so a shorter row covers a longer one drawn before it.
		/// </summary>
		public void ShowItemList(List<Item> list, string s)
		{
			List<string> messages = new List<string>();
			foreach (Item item in list)
			{
				string mes = ((char)('a' + list.IndexOf(item))).ToString();
				mes += ") ";
				item.SetName();
				mes += item.ShowName;
				while (mes.Length < 50)
					mes += " ";
				messages.Add(mes);
			}
			Game.ShowList(messages);
			Game.SendMessage(s);
		}

		/// <summary>
		/// Sorting first keeps the displayed order the same as the Inventory order.
		/// </summary>
		private void ShowInventory()
		{
			Inventory.Sort();
			ShowItemList(Inventory);
			Game.SendMessage("Press any key to close the list\n");
			Game.InputChar();
			Game.NormalDraw();
		}


		/// <summary>
		/// Shows the slot list and returns the slot for the typed letter, or Slot.None for a letter
		/// out of range or an empty slot.
		/// </summary>
		private Slot SelectEquipments(string msg)
		{
			ShowEquipments(msg);

			// get input character
			// return selected equipments, if input is invalid, return Slot.None
			char c = Utility.ConsoleInputToChar(Game.InputChar());
			Game.NormalDraw();
			// For example, 'c' gives 2. A character below 'a' gives a negative number and is
			// rejected.
			int num = c - 'a';

			if (num < 0 || ItemSlot.Count <= num)
				return Slot.None;

			// Letters are counted over ItemSlot and skip Slot.None, as ShowEquipments does over
			// Enum.GetValues. They match the menu only while ItemSlot lists slots in the same
			// order as the enum.
			int i = 0;
			foreach (KeyValuePair<Slot, Item> pair in ItemSlot)
			{
				if (pair.Key == Slot.None)
					continue;
				if (i == num && pair.Value != null)
					return pair.Key;
				i++;
			}
			return Slot.None;
		}

		/// <summary>
		/// Lists every slot except None: a letter, the slot name in parentheses right-aligned to 13
		/// characters, and the worn item or "(None)", padded to 50.
		/// </summary>
		private void ShowEquipments(string msg)
		{
			List<string> messages = new List<string>();
			string mes;
			char alpha = 'a';
			foreach (Slot c in Enum.GetValues(typeof(Slot)))
			{
				if (c == Slot.None)
					continue;


				mes = "(" + c.ToString() + ") ";
				// For example, "(Head) " has 7 characters and gets 6 leading spaces.
				while (mes.Length < 13)
				{
					mes = " " + mes;
				}
				mes = alpha + ") " + mes;
				if (ItemSlot[c] != null)
				{
					ItemSlot[c].SetName();
					mes += ItemSlot[c].ShowName;
				}
				else
				{
					mes += "    (None)";
				}

				while (mes.Length < 50)
					mes += " ";
				messages.Add(mes);
				// The letter advances only for slots that are listed, so the letters stay
				// contiguous.
				alpha++;
			}
			Game.ShowList(messages);
			Game.SendMessage(msg + "\n");
		}

		private void ShowEquipments()
		{
			ShowEquipments("Press any key to close the list");
			Game.InputChar();
			Game.NormalDraw();
		}

		/// <summary>
		/// Going up is only allowed on UpStair terrain; unlike going down, levitation does not
		/// block it.
		/// </summary>
		private bool UpStair()
		{
			if (UnderFoot.Terrain.Type != TerrainType.UpStair)
				return false;

			Game.CurrentDungeon.UpStair(this);
			return true;
		}

		private bool DownStair()
		{
			if (UnderFoot.Terrain.Type != TerrainType.DownStair)
				return false;
			if (Status[CreatureStatus.Levitation] != 0 || IsState(CreatureState.Levitation))
			{
				Game.SendMessage(Name + " is far away from the stairs!", true);
				return false;
			}

			Game.CurrentDungeon.DownStair(this);
			return true;
		}

		private bool DebugDownStair()
		{
			Game.CurrentDungeon.DownStair(this);
			return true;
		}



		/// <summary>
		/// Digits typed before the letter form a count, so "12a" gives 1, then 12, then item 'a'.
		/// The key that ends the digit loop is read as the item letter. With no digits, num stays 0
		/// and the whole stack is dropped.
		/// </summary>
		private bool DropItem()
		{
			ShowItemList(Inventory);
			Game.SendMessage("Select the Item to Drop");
			ConsoleKeyInfo key = Game.InputChar();
			int num = 0;

			int n = Utility.ConsoleInputToInt(key);
			while (0 <= n && n <= 9)
			{
				num *= 10;
				num += n;
				key = Game.InputChar();
				n = Utility.ConsoleInputToInt(key);
			}

			int cur = Utility.ConsoleInputToChar(key) - 'a';
			if (cur < 0 || Inventory.Count <= cur)
			{
				Game.NormalDraw();
				return false;
			}
			// The message shows "all" when no count was typed.
			string msg = num.ToString();
			if (num == 0)
			{
				num = Inventory[cur].Data(ItemStatus.Stacks);
				msg = "all";
			}
			Game.NormalDraw();
			Game.SendMessage("You dropped " + msg + " of " + Inventory[cur].ShowName + ".");

			return DropItem(Inventory[cur], num);
		}

		/// <summary>
		/// An item qualifies when it is activatable and all of its ItemType flags are inside type.
		/// With Food, only food items pass.
		/// </summary>
		private bool UseItem(ItemType type)
		{
			List<Item> useItems = new List<Item>();
			foreach (Item i in Inventory)
			{
				if (i.Activatable && (i.Itemtype & type) == i.Itemtype)
					useItems.Add(i);
			}

			ShowItemList(useItems);

			ConsoleKeyInfo key = Game.InputChar();
			int num = Utility.ConsoleInputToChar(key) - 'a';
			if (num < 0 || useItems.Count <= num)
			{
				Game.NormalDraw();
				return false;
			}
			Game.NormalDraw();

			// Using an item costs one turn.
			useItems[num].Use(this);
			SetTurn(1);
			return true;
		}

		/// <summary>
		/// ORs every ItemType value together, so any activatable item passes the filter.
		/// </summary>
		private bool UseItem()
		{
			ItemType type = ItemType.None;
			foreach (ItemType item in Enum.GetValues(typeof(ItemType)))
			{
				type |= item;
			}
			return UseItem(type);
		}


		/// <summary>
		/// Lists inventory items that have an equipment slot. Equipping costs Wait time through
		/// Game.SetTurn rather than a single turn.
		/// </summary>
		private bool Equip()
		{
			List<Item> equipItems = new List<Item>();
			foreach (Item item in Inventory)
			{
				if (item.Slot != Slot.None)
					equipItems.Add(item);
			}

			ShowItemList(equipItems, "Select Item to Equip");

			ConsoleKeyInfo key = Game.InputChar();
			int num = Utility.ConsoleInputToChar(key) - 'a';
			if (num < 0 || equipItems.Count <= num)
			{
				Game.NormalDraw();
				return false;

			}

			// if it is ring and right & left hand are equipped, then select which hand
			if (equipItems[num].Itemtype == ItemType.Rings && ItemSlot[Slot.RightRing] != null && ItemSlot[Slot.LeftRing] != null)
			{
				if (!SelectRing())
					return false;
			}

			equipItems[num].Equip(this, this);

			Game.NormalDraw();
			Game.ShowPlayerMessage();
			Game.SetTurn(Wait, this);
			return true;
		}

		/// <summary>
		/// The right ring is listed as 'a' and the left as 'b'; the chosen one is taken off.
		/// </summary>
		private bool SelectRing()
		{
			List<Item> equipItems = new List<Item>();

			equipItems.Add(ItemSlot[Slot.RightRing]);
			equipItems.Add(ItemSlot[Slot.LeftRing]);

			ShowItemList(equipItems, "Select Ring to Switch");

			ConsoleKeyInfo key = Game.InputChar();
			int num = Utility.ConsoleInputToChar(key) - 'a';
			if (num < 0 || equipItems.Count <= num)
			{
				Game.NormalDraw();
				return false;
			}

			return TakeOff(equipItems[num]);
		}

		/// <summary>
		/// Offers throwable items and ammo. The equipment totals are recomputed after quivering.
		/// </summary>
		private bool Quiver()
		{
			List<Item> equipItems = new List<Item>();
			foreach (Item item in Inventory)
			{
				if (item.Throwable || item.IsAmmo)
					equipItems.Add(item);
			}

			ShowItemList(equipItems, "Select Item to Quiver");

			ConsoleKeyInfo key = Game.InputChar();
			int num = Utility.ConsoleInputToChar(key) - 'a';
			if (num < 0 || equipItems.Count <= num)
			{
				Game.NormalDraw();
				return false;
			}

			equipItems[num].Quiver(this, this);
			CalcurateEquipments();

			Game.NormalDraw();
			Game.SetTurn(Wait, this);
			return true;
		}


		/// <summary>
		/// Asks for a slot. The call returns false when the choice is cancelled or the slot is
		/// empty.
		/// </summary>
		private bool TakeOff()
		{
			Slot slot = SelectEquipments("Select Item to take off");
			if (slot == Slot.None)
				return false;

			Item item = ItemSlot[slot];
			return TakeOff(item);
		}


		/// <summary>
		/// The typed character is compared with each Direction's numeric value, so the enum values
		/// serve as the key codes. No match costs no turn. Light is recomputed because an opened
		/// door changes what is visible.
		/// </summary>
		private void DoorOpen()
		{
			bool open = false;
			Game.SendMessage("door open. which direction?");
			ConsoleKeyInfo key = Game.InputChar();
			foreach (Direction i in Enum.GetValues(typeof(Direction)))
			{
				if (Utility.ConsoleInputToChar(key) == (int)i)
				{
					open = DoorOpen(i);
				}
			}
			CheckLight();
			Game.ClearMessage();
			if (open)
				SetTurn(1);
		}

		/// <summary>
		/// Same direction matching as DoorOpen. A turn passes only if a door was actually closed.
		/// </summary>
		private void DoorClose()
		{
			bool close = false;
			Game.SendMessage("door close. which direction?");
			ConsoleKeyInfo key = Game.InputChar();
			foreach (Direction i in Enum.GetValues(typeof(Direction)))
			{
				if (Utility.ConsoleInputToChar(key) == (int)i)
				{
					close = DoorClose(i);
				}
			}
			Game.ClearMessage();
			if (close)
				SetTurn(1);
		}

		/// <summary>
		/// Draws the area returned by BallArea around the player for radius r, then reads the next
		/// key as a new radius and calls itself until Escape. A key that is not a digit makes
		/// int.Parse throw.
		/// </summary>
		private void BallTest(int r)
		{
			var list = Utility.BallArea(UnderFoot, r);
			Game.DrawArrowTrace(list);
			ConsoleKeyInfo key = Game.InputChar();
			if (key.Key == ConsoleKey.Escape)
				return;
			BallTest(int.Parse(key.KeyChar.ToString()));
		}

		/// <summary>
		/// True when an item whose BaseItemName is exactly "amulet of Yender" is carried or worn.
		/// </summary>
		public bool HasAmuletofYender
		{
			get
			{
				foreach (Item item in Inventory)
				{
					if (item.BaseItemName == "amulet of Yender")
					{
						return true;
					}
				}
				foreach (KeyValuePair<Slot, Item> pair in ItemSlot)
				{
					if (pair.Value != null && pair.Value.BaseItemName == "amulet of Yender")
					{
						return true;
					}
				}
				return false;
			}
		}


		/// <summary>
		/// Targeting cursor. It draws the line of sight (up to 20) from the player to floor, then
		/// moves by recursing on the neighbouring floor. T, '.' or Enter returns the current floor;
		/// any other unmapped key returns Floor(0,0).
		/// </summary>
		private Floor Look(Floor floor)
		{
			List<Floor> sight = Utility.LineOfSight_List(this.P, floor.P, 20);
			if (sight != null)
			{
				// The target floor is added and the player's own floor removed, so the trace ends
				// on the target and skips the origin.
				sight.Add(floor);
				sight.Remove(UnderFoot);
			}
			if (floor.IsSeen)
			{
				var tmp = floor.CurrentDraw;
				string mes = " ";
				if (tmp.Type == CharacterType.Monster)
				{
					mes += "HP[";
					Monster cre = (Monster)tmp;
					// The HP bar shows (int)(rate * 10) stars out of 10. For example, 7 of 20 HP
					// gives 0.35, so 3 stars and 7 dashes.
					double rate = cre.Status[CreatureStatus.CurrentHP] / cre.Status[CreatureStatus.MaxHP];
					for (int i = 0; i < 10; i++)
					{
						if (((int)(rate * 10)) > i)
							mes += "*";
						else
							mes += "-";
					}
					mes += "] ";
				}
				// No suffix is added when there are no items, or one item with no creature. "and
				// someone" is added when a creature stands on items; "and something" when several
				// items lie there without one.
				if (floor.ItemStack.Count == 0 || (floor.ItemStack.Count == 1 && !floor.HasCreature))
					Game.SendMessage(tmp.ShowName + mes + "(decide the target with t/./enter)");
				else if (floor.HasCreature)
					Game.SendMessage(tmp.ShowName + mes + "and someone (decide the target with t/./enter)");
				else
					Game.SendMessage(tmp.ShowName + mes + "and something (decide the target with t/./enter)");
			}
			Game.NormalDraw();
			Game.DrawArrowTrace(sight);
			Console.SetCursorPosition(0, 0);
			ConsoleKeyInfo key = Game.InputChar();
			Game.ClearMessage();
			switch (key.Key)
			{
				case ConsoleKey.H:
					return Look(Utility.NextFloor(Direction.Left, floor.P, CurrentLevel));

				case ConsoleKey.J:
					return Look(Utility.NextFloor(Direction.Down, floor.P, CurrentLevel));

				case ConsoleKey.K:
					return Look(Utility.NextFloor(Direction.Up, floor.P, CurrentLevel));

				case ConsoleKey.L:
					return Look(Utility.NextFloor(Direction.Right, floor.P, CurrentLevel));


				case ConsoleKey.Y:
					return Look(Utility.NextFloor(Direction.UpLeft, floor.P, CurrentLevel));

				case ConsoleKey.U:
					return Look(Utility.NextFloor(Direction.UpRight, floor.P, CurrentLevel));

				case ConsoleKey.N:
					return Look(Utility.NextFloor(Direction.DownRight, floor.P, CurrentLevel));

				// Shift with OemPlus jumps to the next visible monster; without Shift, the same
				// floor is shown again.
				case ConsoleKey.OemPlus:
					if (key.Modifiers == ConsoleModifiers.Shift)
						return LookNextMonster(floor);
					else
						return Look(floor);

				case ConsoleKey.B:
					return Look(Utility.NextFloor(Direction.DownLeft, floor.P, CurrentLevel));


				case ConsoleKey.T:
				case ConsoleKey.OemPeriod:
				case ConsoleKey.Enter:
					Game.NormalDraw();
					return floor;

				// Floor(0,0) acts as the marker for a cancelled choice.
				default:
					return Game.CurrentDungeon.CurrentLevel.Floor(0, 0);
			}
		}

		/// <summary>
		/// Collects monster floors within sight range 7 in FloorList order. It moves to the one
		/// after floor, wrapping from the last to the first; if floor is not in the list it starts
		/// at the first. For example, with three monsters and the cursor on index 1 it goes to
		/// index 2, and from 2 back to 0. With none visible, the cursor stays put.
		/// </summary>
		private Floor LookNextMonster(Floor floor)
		{
			List<Floor> seeList = new List<Floor>();
			int index = -1;
			foreach (List<Floor> xlist in CurrentLevel.FloorList)
			{
				foreach (Floor f in xlist)
				{
					if (f.TopCharacter.Type == CharacterType.Monster && Utility.LineOfSight(P, f.P,7))
					{
						seeList.Add(f);
						if (f == floor)
							index = seeList.IndexOf(f);
					}
				}
			}

			if (seeList.Count == 0)
				return Look(floor);

			if (index == -1)
				return Look(seeList[0]);

			if (index == seeList.Count - 1)
				return Look(seeList[0]);


			return Look(seeList[index + 1]);
		}

		// Teleportation..
		public void SetPlayer(Floor floor)
		{
			// A creature already on the destination is removed from both the floor and the game.
			// Move is then called with teleport set, so confusion cannot scramble the offset.
			if (floor.HasCreature)
			{
				var top = floor.TopCharacter;
				floor.Remove(top);
				Game.Remove(top);
			}
			Move(floor.X - X, floor.Y - Y, true);
		}

		/// <summary>
		/// Every floor within sight range 7 is lit and every other floor is unlit. An invisible
		/// monster in range is hidden with ApplyInvisible unless the player sees invisible through
		/// either the status value or the state.
		/// </summary>
		public void CheckLight()
		{
			foreach (List<Floor> xlist in CurrentLevel.FloorList)
			{
				foreach (Floor floor in xlist)
				{
					if (Utility.LineOfSight(P, floor.P, 7))
					{
						floor.LightOn();
						if (floor.HasCreature && floor != UnderFoot && floor.CurrentDraw.Type == CharacterType.Monster && 
							((Creature)floor.TopCharacter).IsState(CreatureState.Invisible) && Status[CreatureStatus.SeeInvisible] == 0 && !IsState(CreatureState.SeeInvisible))
						{
							floor.ApplyInvisible();
						}
					}
					else
						floor.LightOFF();
				}
			}
		}

		/// <summary>
		/// Keys other than y and n are ignored, so the loop only ends on one of those two.
		/// </summary>
		public bool AskYesNo(string str)
		{
			Game.SendMessage(str + "(y/n)");
			while (true)
			{
				ConsoleKeyInfo key = Game.InputChar();
				switch (key.Key)
				{
					case ConsoleKey.Y:
						return true;
					case ConsoleKey.N:
						return false;
				}
			}
		}

		/// <summary>
		/// Reports the Stacks count of the gold item in Inventory, or 0 when none is carried.
		/// </summary>
		public int Gold
		{
			get
			{
				int gold = 0;
				foreach (Item item in Inventory)
				{
					if (item.Itemtype == ItemType.Gold)
						gold = item.Data(ItemStatus.Stacks);
				}
				return gold;
			}
		}

		/// <summary>
		/// Builds two status lines. Pos records where each " XXX:" field begins, so its value
		/// starts 5 characters later; any attribute whose temporary value is below its base is
		/// redrawn in yellow at that column, on row Level.Height + 2.
		/// </summary>
		public void DrawStatus()
		{
			int[] Pos = new int[6];

			string message = " ";

			// Name
			message += Name + " the " + Utility.ClassName(ClassName);

			Pos[0] = message.Length;
			message += " STR:" + Status[CreatureStatus.Temp_Str];
			Pos[1] = message.Length;
			message += " INT:" + Status[CreatureStatus.Temp_Int];
			Pos[2] = message.Length;
			message += " WIZ:" + Status[CreatureStatus.Temp_Wiz];
			Pos[3] = message.Length;
			message += " DEX:" + Status[CreatureStatus.Temp_Dex];
			Pos[4] = message.Length;
			message += " CON:" + Status[CreatureStatus.Temp_Con];
			Pos[5] = message.Length;
			message += " CHR:" + Status[CreatureStatus.Temp_Chr];

			// The first line is padded to Width + 2 characters; the second padding target, Width *
			// 2 + 2, covers the total length of both lines.
			while (message.Length < Level.Width + 2)
				message += " ";
			message += "\n ";
			// Depth
			message += (Game.CurrentDungeon.CurrentLevelNum + 1).ToString() + "F";
			message += " Level " + Status[CreatureStatus.Level];
			message += " exp:" + Status[CreatureStatus.Experience];

			message += " $:" + Gold;

			// Health Point
			message += " HP:" + ((int)Status[CreatureStatus.CurrentHP]).ToString() + "(" + Status[CreatureStatus.MaxHP] + ")";

			message += " MP:" + ((int)Status[CreatureStatus.CurrentMP]).ToString() + "(" + Status[CreatureStatus.MaxMP] + ")";

			// Armour Class
			message += " AC:" + ((int)Status[CreatureStatus.CurrentArmourClass]).ToString();

			// Dodging
			message += " EV:" + ((int)Status[CreatureStatus.CurrentDodging]).ToString();

			// State
			message += " " + State.ToString();

			// Hungry State
			if ((Hungry & HungryStatus.Normal) != HungryStatus.Normal)
				message += " " + Hungry.ToString();

			while (message.Length < Level.Width * 2 + 2)
				message += " ";

			Game.DrawStatus(message);

			// highlight reduced stats
			if (Status[CreatureStatus.Temp_Str] < Status[CreatureStatus.Base_Str])
				Game.DrawStatus(Status[CreatureStatus.Temp_Str].ToString(), Pos[0] + 5, Level.Height + 2,ConsoleColor.Yellow);
			if (Status[CreatureStatus.Temp_Int] < Status[CreatureStatus.Base_Int])
				Game.DrawStatus(Status[CreatureStatus.Temp_Int].ToString(), Pos[1] + 5, Level.Height + 2, ConsoleColor.Yellow);
			if (Status[CreatureStatus.Temp_Wiz] < Status[CreatureStatus.Base_Wiz])
				Game.DrawStatus(Status[CreatureStatus.Temp_Wiz].ToString(), Pos[2] + 5, Level.Height + 2, ConsoleColor.Yellow);
			if (Status[CreatureStatus.Temp_Dex] < Status[CreatureStatus.Base_Dex])
				Game.DrawStatus(Status[CreatureStatus.Temp_Dex].ToString(), Pos[3] + 5, Level.Height + 2, ConsoleColor.Yellow);
			if (Status[CreatureStatus.Temp_Con] < Status[CreatureStatus.Base_Con])
				Game.DrawStatus(Status[CreatureStatus.Temp_Con].ToString(), Pos[4] + 5, Level.Height + 2, ConsoleColor.Yellow);
			if (Status[CreatureStatus.Temp_Chr] < Status[CreatureStatus.Base_Chr])
				Game.DrawStatus(Status[CreatureStatus.Temp_Chr].ToString(), Pos[5] + 5, Level.Height + 2, ConsoleColor.Yellow);
		}

		/// <summary>
		/// The experience needed to leave a level: 0 for level 0, then 10 doubling to 5120 at level
		/// 10, then 10000 at level 11, growing to 500000000 at level 27. Any other level gives
		/// int.MaxValue, which stops CheckLevelUp; the largest value still fits in an int.
		/// </summary>
		public int ExperieceTable(int level)
		{
			int EXP = 10;
			switch (level)
			{
				case 0:
					return 0;
				case 1:
					return EXP * 1;
				case 2:
					return EXP * 2;
				case 3:
					return EXP * 4;
				case 4:
					return EXP * 8;
				case 5:
					return EXP * 16;
				case 6:
					return EXP * 32;
				case 7:
					return EXP * 64;
				case 8:
					return EXP * 128;
				case 9:
					return EXP * 256;
				case 10:
					return EXP * 512;
				case 11:
					return EXP * 1000;
				case 12:
					return EXP * 2000;
				case 13:
					return EXP * 4000;
				case 14:
					return EXP * 8000;
				case 15:
					return EXP * 16000;
				case 16:
					return EXP * 32000;
				case 17:
					return EXP * 64000;
				case 18:
					return EXP * 100000;
				case 19:
					return EXP * 200000;
				case 20:
					return EXP * 400000;
				case 21:
					return EXP * 800000;
				case 22:
					return EXP * 1600000;
				case 23:
					return EXP * 3200000;
				case 24:
					return EXP * 6400000;
				case 25:
					return EXP * 12800000;
				case 26:
					return EXP * 25600000;
				case 27:
					return EXP * 50000000;
				default:
					return int.MaxValue;
			}
		}


	}
}
