/*
 * Holds the shared state and rules for every creature, player or monster. Numeric stats live in
 * the Status dictionary, and timed effects are counters in its T_ entries that the State property
 * turns into CreatureState flags. Every action ends in SetTurn, which first runs UpdateStatus (at
 * most once per 100 game-time units) and then books the next action with Game.SetTurn, scaled by
 * Wait. Equipment changes must be followed by CalcurateEquipments, which rebuilds the Temp and
 * Current stats from the Base values plus every slotted item. A hit runs GetDamage, then
 * calcurateDamage for resistance and armour, then an attribute handler for side effects, and
 * finally death or a counterattack.
 */
using System;
using System.Collections.Generic;


namespace MonoRogue
{
	/// <summary>
	/// Subclasses must supply SetTarget, which Throw, both Fire paths and Beam use as the aim
	/// point, and may override SetStatus, Move, CounterAttack, GainLevel and CheckLevelUp.
	/// </summary>
	public abstract class Creature : Character
	{
		/// <summary>
		/// The speed at which Wait comes out as exactly 100. It is static and public, so changing
		/// it shifts the default speed and the Wait numerator of every creature.
		/// </summary>
		public static int NormalSpeed = 12;


		public bool Searching;

		/// <summary>
		/// Game time of the last full UpdateStatus pass. It starts at 0, so the first pass runs
		/// once Game.CurrentTime reaches 100.
		/// </summary>
		private double PrevCheck { get; set; }

		/// <summary>
		/// Gets one entry per CreatureStatus member, set to 0, at construction, so reading any enum
		/// key never throws. Values are doubles, and most callers truncate them to int.
		/// </summary>
		public Dictionary<CreatureStatus, double> Status;
		/// <summary>
		/// Gets one entry per Slot member, where null means the slot is empty. Equipment bonuses
		/// only reach Status through CalcurateEquipments.
		/// </summary>
		public Dictionary<Slot, Item> ItemSlot;
		public List<SpellList> SpellList;
		/// <summary>
		/// Set by calcurateDamage to whether the last hit actually took HP. It is passed to the
		/// attribute handlers so their side effects follow real damage only.
		/// </summary>
		protected bool GetDamaged { get; set; }
		public Level CurrentLevel { get; set; }

		/// <summary>
		/// Returns the point to throw, shoot or beam at. Throw and the ammo Fire check line of
		/// sight to it before spending a turn.
		/// </summary>
		public abstract Position SetTarget();

		/// <summary>
		/// The order here matters. Status must be filled with Add before SetStatus writes into it,
		/// because Add would throw on keys that already exist. HP and MP are copied last, so they
		/// use the maxima of any SetStatus override. The equipment bonuses in ItemSlot are not
		/// applied here.
		/// </summary>
		void Initiallize_Creature(Level level, Floor floor, DrawInfo drawinfo, CharacterType type, List<Item> items, Dictionary<Slot, Item> _slot)
		{
			Status = new Dictionary<CreatureStatus, double>();

			foreach (CreatureStatus cs in Enum.GetValues(typeof(CreatureStatus)))
			{
				Status.Add(cs, 0);
			}
			// SetStatus is virtual, so a subclass override runs here inside the base constructor,
			// before the subclass constructor body.
			SetStatus();
			// Schedules the first action. With default speed 12, Wait = 1200 / 12 = 100, so the
			// creature is booked 100 time units ahead. This happens before CurrentLevel is
			// assigned.
			SetTurn(1);

			floor.Add(this);

			InventoryMax = 22;

			ItemSlot = new Dictionary<Slot, Item>();

			foreach (Slot item in Enum.GetValues(typeof(Slot)))
			{

				ItemSlot.Add(item, null);
				// Only slots present in the given dictionary get an item. A null dictionary leaves
				// every slot empty.
				if (_slot != null)
				{
					if (_slot.ContainsKey(item))
					{
						ItemSlot[item] = _slot[item];
					}
				}
			}
			if (items != null)
			{
				foreach (Item item in items)
				{
					Inventory.Add(item);
				}
			}

			this.SpellList = new List<MonoRogue.SpellList>();



			// HP and MP start full: 100 and 10 with the default SetStatus.
			Status[CreatureStatus.CurrentHP] = Status[CreatureStatus.MaxHP];
			Status[CreatureStatus.CurrentMP] = Status[CreatureStatus.MaxMP];
			GetDamaged = false;
			CurrentLevel = level;
		}

		/// <summary>
		/// The creature starts at the floor tile's coordinates, with empty slots and no extra
		/// items.
		/// </summary>
		public Creature(Level level, Floor floor, DrawInfo drawinfo, CharacterType type) :
			base(floor.X, floor.Y, drawinfo, type)
		{
			Initiallize_Creature(level, floor, drawinfo, type, null, null);
		}

		/// <summary>
		/// Same as the first constructor, but also fills the inventory and equips items from the
		/// given lists, either of which may be null.
		/// </summary>
		public Creature(Level level, Floor floor, DrawInfo drawinfo, CharacterType type, List<Item> items, Dictionary<Slot, Item> slot) :
			base(floor.X, floor.Y, drawinfo, type)
		{
			Initiallize_Creature(level, floor, drawinfo, type, items, slot);
		}

		public virtual void SetStatus()
		{
			// Base and current speed both start at NormalSpeed, so Wait starts at 100.
			Status[CreatureStatus.BaseSpeed] = NormalSpeed;
			Status[CreatureStatus.CurrentSpeed] = NormalSpeed;

			Status[CreatureStatus.MaxHP] = 100;
			Status[CreatureStatus.MaxMP] = 10;

			Status[CreatureStatus.Stealthy] = 10;

			// 5000 of 10000 food is 50%, which Hungry reports as Normal, since Normal covers above
			// 30% up to 80%.
			Status[CreatureStatus.Food] = 5000;
			Status[CreatureStatus.FoodMax] = 10000;
		}

		/// <summary>
		/// Scans every tile of CurrentLevel for one whose TopCharacter is this creature and copies
		/// its coordinates. If no tile matches, X and Y stay unchanged.
		/// </summary>
		public void SetPosition()
		{
			foreach (var v in CurrentLevel.FloorList)
			{
				foreach (var f in v)
				{
					if (f.TopCharacter == this)
					{
						this.X = f.X;
						this.Y = f.Y;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Player gives Monster. Every other CharacterType gives Player.
		/// </summary>
		public CharacterType Enemy
		{
			get
			{
				if (this.Type == CharacterType.Player)
				{
					return CharacterType.Monster;
				}
				else
				{
					return CharacterType.Player;
				}
			}
		}
		/// <summary>
		/// Combines a flag for each T_ counter above 0. Any positive remaining duration counts, and
		/// T_Wounds maps to the Cut flag.
		/// </summary>
		public CreatureState State
		{
			get
			{
				CreatureState returnValue = CreatureState.Normal;
				if (Status[CreatureStatus.T_Berserk] > 0)
				{
					returnValue |= CreatureState.Berserk;
				}
				if (Status[CreatureStatus.T_Bless] > 0)
				{
					returnValue |= CreatureState.Bless;
				}
				if (Status[CreatureStatus.T_Blind] > 0)
				{
					returnValue |= CreatureState.Blind;
				}
				if (Status[CreatureStatus.T_Confuse] > 0)
				{
					returnValue |= CreatureState.Confuse;
				}
				if (Status[CreatureStatus.T_Fear] > 0)
				{
					returnValue |= CreatureState.Fear;
				}
				if (Status[CreatureStatus.T_Haste] > 0)
				{
					returnValue |= CreatureState.Haste;
				}
				if (Status[CreatureStatus.T_Hero] > 0)
				{
					returnValue |= CreatureState.Hero;
				}
				if (Status[CreatureStatus.T_Halluciation] > 0)
				{
					returnValue |= CreatureState.Halluciation;
				}
				if (Status[CreatureStatus.T_Invisible] > 0)
				{
					returnValue |= CreatureState.Invisible;
				}
				if (Status[CreatureStatus.T_Levitation] > 0)
				{
					returnValue |= CreatureState.Levitation;
				}
				if (Status[CreatureStatus.T_Paralyze] > 0)
				{
					returnValue |= CreatureState.Paralyze;
				}
				if (Status[CreatureStatus.T_Poison] > 0)
				{
					returnValue |= CreatureState.Poison;
				}
				if (Status[CreatureStatus.T_SeeInvisible] > 0)
				{
					returnValue |= CreatureState.SeeInvisible;
				}
				if (Status[CreatureStatus.T_Sleep] > 0)
				{
					returnValue |= CreatureState.Sleep;
				}
				if (Status[CreatureStatus.T_Stun] > 0)
				{
					returnValue |= CreatureState.Stun;
				}
				if (Status[CreatureStatus.T_Slow] > 0)
				{
					returnValue |= CreatureState.Slow;
				}
				if (Status[CreatureStatus.T_Telepathy] > 0)
				{
					returnValue |= CreatureState.Telepathy;
				}
				if (Status[CreatureStatus.T_Wounds] > 0)
				{
					returnValue |= CreatureState.Cut;
				}
				return returnValue;
			}
		}

		/// <summary>
		/// Compares truncated Food against fractions of FoodMax, from the top band down. With
		/// FoodMax 10000: above 9500 is Engorged, above 9000 VeryFull, above 8000 Full, above 3000
		/// Normal, above 2000 Hungry, above 1000 VeryHungry, above 500 NearStarving, and 0 to 500
		/// Starving. Only a negative Food reaches the final Normal.
		/// </summary>
		public HungryStatus Hungry
		{
			get
			{
				int now = (int)Status[CreatureStatus.Food];
				int full = (int)Status[CreatureStatus.FoodMax];

				if (now > full * 0.95)
					return HungryStatus.Engorged;
				if (now > full * 0.9)
					return HungryStatus.VeryFull;
				if (now > full * 0.8)
					return HungryStatus.Full;
				if (now > full * 0.3)
					return HungryStatus.Normal;
				if (now > full * 0.2)
					return HungryStatus.Hungry;
				if (now > full * 0.1)
					return HungryStatus.VeryHungry;
				if (now > full * 0.05)
					return HungryStatus.NearStarving;
				if (now >= full * 0)
					return HungryStatus.Starving;
				return HungryStatus.Normal;
			}
		}

		public int Wait
		{
			get
			{
				// Integer division. Speed 12 gives 100, 24 gives 50, and 10 gives 120.
				// CurrentSpeed must not truncate to 0.
				return NormalSpeed * 100 / (int)Status[CreatureStatus.CurrentSpeed];
			}
		}

		/// <summary>
		/// 行動処理
		/// </summary>
		public override void DoAction()
		{
			// The base action only spends one normal turn. Subclasses put their behaviour in
			// overrides.
			SetTurn(1);
		}

		public Floor UnderFoot
		{
			get
			{
				// The tile at the creature's coordinates on its own level, which Destroyed and
				// DropItem use as the drop target.
				return CurrentLevel.Floor(this.X, this.Y);
			}
		}

		/// <summary>
		/// Delay = (int)(turn * Wait), halved under Haste. For example, turn 0.5 at speed 12 gives
		/// 50, or 25 while hasted. UpdateStatus runs before the delay is computed, so a counter
		/// that ticks to zero already affects this booking.
		/// </summary>
		public void SetTurn(double turn)
		{
			UpdateStatus();
			if (IsState(CreatureState.Haste))
			{
				turn /= 2;
			}
			Game.SetTurn((int)(turn * Wait), this);
		}

		private void UpdateStatus()
		{
			// Throttles the pass to once per 100 time units. With PrevCheck 200, time 299 is
			// skipped and time 300 runs.
			if (PrevCheck + 100 > Game.CurrentTime)
			{
				return;
			}
			PrevCheck = Game.CurrentTime;
			//HP回復
			this.Status[CreatureStatus.CurrentHP] += (this.Status[CreatureStatus.MaxHP] / 100) + this.Status[CreatureStatus.Regeneration] / 5;
			if (this.Status[CreatureStatus.CurrentHP] > Status[CreatureStatus.MaxHP])
			{
				Status[CreatureStatus.CurrentHP] = Status[CreatureStatus.MaxHP];
			}
			//減少系ステータス
			foreach (CreatureState state in System.Enum.GetValues(typeof(CreatureState)))
			{
				if (state == CreatureState.Normal)
				{
					continue;
				}
				if (state == CreatureState.Sleep)
				{
					continue;
				}
				if (IsState(state))
				{
					SetState(state, -1, false);
				}
			}
			// 空腹度は別処理
			if (Hungry == HungryStatus.Starving)
			{
				if (Status[CreatureStatus.Food] == 0)
				{
					//餓死
					Destroyed("Starving");
				}

				int full = (int)Status[CreatureStatus.FoodMax];
				int now = (int)Status[CreatureStatus.Food];
				// With FoodMax 10000, Dice(Food) is compared against Dice(100), so lower food
				// makes fainting likelier. A faint adds Dice(3) paralysis counts and burns 1
				// calorie.
				if (Rand.Dice(now) < Rand.Dice((int)(full * 0.01)))
				{
					//空腹気絶
					SetState(CreatureState.Paralyze, Rand.Dice(3), false);
					UseCalorie(1);
				}
			}
		}

		/// <summary>
		/// True only when every bit of the given flag is set in State.
		/// </summary>
		public bool IsState(CreatureState state)
		{
			return ((this.State & state) == state);
		}
		/// <summary>
		/// Snapshots the stats that CalcurateEquipments rebuilds, so the change can be reported.
		/// The target must be empty, because Add throws on a repeated key.
		/// </summary>
		private void SaveStatus(Dictionary<CreatureStatus, double> status)
		{
			status.Add(CreatureStatus.CurrentArmourClass, Status[CreatureStatus.CurrentArmourClass]);
			status.Add(CreatureStatus.CurrentDodging, Status[CreatureStatus.CurrentDodging]);
			status.Add(CreatureStatus.CurrentSpeed, Status[CreatureStatus.CurrentSpeed]);
			status.Add(CreatureStatus.DamageBonus, Status[CreatureStatus.DamageBonus]);
			status.Add(CreatureStatus.HitBonus, Status[CreatureStatus.HitBonus]);
			status.Add(CreatureStatus.Levitation, Status[CreatureStatus.Levitation]);
			status.Add(CreatureStatus.Regeneration, Status[CreatureStatus.Regeneration]);
			status.Add(CreatureStatus.ResAcid, Status[CreatureStatus.ResAcid]);
			status.Add(CreatureStatus.ResCold, Status[CreatureStatus.ResCold]);
			status.Add(CreatureStatus.ResElec, Status[CreatureStatus.ResElec]);
			status.Add(CreatureStatus.ResFire, Status[CreatureStatus.ResFire]);
			status.Add(CreatureStatus.ResPois, Status[CreatureStatus.ResPois]);
			status.Add(CreatureStatus.SeeInvisible, Status[CreatureStatus.SeeInvisible]);
			status.Add(CreatureStatus.Stealthy, Status[CreatureStatus.Stealthy]);
			status.Add(CreatureStatus.Hungry, Status[CreatureStatus.Hungry]);
			status.Add(CreatureStatus.Temp_Str, Status[CreatureStatus.Temp_Str]);
			status.Add(CreatureStatus.Temp_Int, Status[CreatureStatus.Temp_Int]);
			status.Add(CreatureStatus.Temp_Wiz, Status[CreatureStatus.Temp_Wiz]);
			status.Add(CreatureStatus.Temp_Dex, Status[CreatureStatus.Temp_Dex]);
			status.Add(CreatureStatus.Temp_Con, Status[CreatureStatus.Temp_Con]);
			status.Add(CreatureStatus.Temp_Chr, Status[CreatureStatus.Temp_Chr]);

		}

		/// <summary>
		/// Clears the item-granted extras and restores the Current and Temp values from their Base
		/// counterparts. This lets CalcurateEquipments add every item from scratch without counting
		/// anything twice.
		/// </summary>
		private void ResetTempStat()
		{
			Status[CreatureStatus.DamageBonus] = 0;
			Status[CreatureStatus.HitBonus] = 0;
			Status[CreatureStatus.Levitation] = 0;
			Status[CreatureStatus.RandomTeleport] = 0;
			Status[CreatureStatus.Regeneration] = 0;
			Status[CreatureStatus.ResAcid] = 0;
			Status[CreatureStatus.ResCold] = 0;
			Status[CreatureStatus.ResElec] = 0;
			Status[CreatureStatus.ResFire] = 0;
			Status[CreatureStatus.ResPois] = 0;
			Status[CreatureStatus.SeeInvisible] = 0;
			Status[CreatureStatus.Stealthy] = 0;
			Status[CreatureStatus.Hungry] = 0;

			Status[CreatureStatus.CurrentArmourClass] = Status[CreatureStatus.BaseArmourClass];
			Status[CreatureStatus.CurrentDodging] = Status[CreatureStatus.BaseDodging];
			Status[CreatureStatus.CurrentSpeed] = Status[CreatureStatus.BaseSpeed];

			Status[CreatureStatus.Temp_Str] = Status[CreatureStatus.Base_Str];
			Status[CreatureStatus.Temp_Int] = Status[CreatureStatus.Base_Int];
			Status[CreatureStatus.Temp_Wiz] = Status[CreatureStatus.Base_Wiz];
			Status[CreatureStatus.Temp_Dex] = Status[CreatureStatus.Base_Dex];
			Status[CreatureStatus.Temp_Con] = Status[CreatureStatus.Base_Con];
			Status[CreatureStatus.Temp_Chr] = Status[CreatureStatus.Base_Chr];
		}

		/// <summary>
		/// Despite its name, the parameter holds differences (new value minus old value). Only
		/// rises in the six Temp attributes produce a message. Drops and other keys are silent.
		/// </summary>
		private void ChangeStateMessage(Dictionary<CreatureStatus, double> oldstatus)
		{
			foreach (KeyValuePair<CreatureStatus, double> ks in oldstatus)
			{
				if (ks.Value > 0)
				{

					switch (ks.Key)
					{
					case CreatureStatus.Temp_Str:
						Game.SendMessage(ShowName + " feels very strong");
						break;
					case CreatureStatus.Temp_Int:
						Game.SendMessage(ShowName + " feels very smart");
						break;
					case CreatureStatus.Temp_Wiz:
						Game.SendMessage(ShowName + " feels very wise");
						break;
					case CreatureStatus.Temp_Dex:
						Game.SendMessage(ShowName + " feels very dextrous");
						break;
					case CreatureStatus.Temp_Con:
						Game.SendMessage(ShowName + " feels very healthy");
						break;
					case CreatureStatus.Temp_Chr:
						Game.SendMessage(ShowName + " feels very cute");
						break;
					default:
						break;
					}
				}
				else if (ks.Value < 0)
				{

				}
			}
		}

		/// <summary>
		/// Snapshot, reset, sum every equipped item, then add the derived bonuses. Temp_Str 18 adds
		/// 3 to DamageBonus. Temp_Dex 12 adds 2 to dodging, and at Level 5 adds 5 + 2 + 5 = 12 to
		/// HitBonus. Call this after every ItemSlot change; TakeOff and EquipDestruction do.
		/// </summary>
		public void CalcurateEquipments()
		{
			Dictionary<CreatureStatus, double> oldstatus = new Dictionary<CreatureStatus, double>();
			Dictionary<CreatureStatus, double> diff = new Dictionary<CreatureStatus, double>();

			SaveStatus(oldstatus);
			ResetTempStat();
			foreach (Slot item in System.Enum.GetValues(typeof(Slot)))
			{
				Item eq = ItemSlot[item];
				if (eq == null)
				{
					continue;
				}
				//武器・防具
				Status[CreatureStatus.DamageBonus] += eq.Data(ItemStatus.DamageBonus);
				Status[CreatureStatus.HitBonus] += eq.Data(ItemStatus.HitBonus);
				Status[CreatureStatus.CurrentArmourClass] += eq.Data(ItemStatus.ArmourClassBase);
				Status[CreatureStatus.CurrentArmourClass] += eq.Data(ItemStatus.ArmourClassBonus);
				Status[CreatureStatus.CurrentDodging] += eq.Data(ItemStatus.DodgingBase);
				Status[CreatureStatus.CurrentDodging] += eq.Data(ItemStatus.DodgingBonus);
				Status[CreatureStatus.CurrentSpeed] += eq.Data(ItemStatus.SpeedBonus);

				//ステータス補正
				Status[CreatureStatus.Temp_Str] += eq.Data(ItemStatus.StrBonus);
				Status[CreatureStatus.Temp_Int] += eq.Data(ItemStatus.IntBonus);
				Status[CreatureStatus.Temp_Wiz] += eq.Data(ItemStatus.WizBonus);
				Status[CreatureStatus.Temp_Dex] += eq.Data(ItemStatus.DexBonus);
				Status[CreatureStatus.Temp_Con] += eq.Data(ItemStatus.ConBonus);
				Status[CreatureStatus.Temp_Chr] += eq.Data(ItemStatus.ChrBonus);

				//耐性アイテム
				Status[CreatureStatus.ResAcid] += eq.Data(ItemStatus.ResAcid);
				Status[CreatureStatus.ResCold] += eq.Data(ItemStatus.ResCold);
				Status[CreatureStatus.ResElec] += eq.Data(ItemStatus.ResElec);
				Status[CreatureStatus.ResFire] += eq.Data(ItemStatus.ResFire);
				Status[CreatureStatus.ResPois] += eq.Data(ItemStatus.ResPoison);
				Status[CreatureStatus.SeeInvisible] += eq.Data(ItemStatus.SeeInvisible);

				Status[CreatureStatus.Regeneration] += eq.Data(ItemStatus.Regeneration);
				Status[CreatureStatus.RandomTeleport] += eq.Data(ItemStatus.RandomTeleport);
				Status[CreatureStatus.Levitation] += eq.Data(ItemStatus.Levitation);
				Status[CreatureStatus.Hungry] += eq.Data(ItemStatus.Calorie);
			}

			Status[CreatureStatus.DamageBonus] += Status[CreatureStatus.Temp_Str] / 6;
			Status[CreatureStatus.CurrentDodging] += Status[CreatureStatus.Temp_Dex] / 6;
			Status[CreatureStatus.HitBonus] += (Status[CreatureStatus.Level] + Status[CreatureStatus.Temp_Dex] / 6 + 5);
			// MaxHP is rebuilt from MaxHP_base, and CurrentHP moves by the same amount so damage
			// already taken is kept. For example, Con 15 at Level 4 adds (int)(2.5 * 4) = 10. If
			// MaxHP goes from 100 to 110, CurrentHP goes from 80 to 90.
			double base_maxhp = Status[CreatureStatus.MaxHP];
			Status[CreatureStatus.MaxHP] = Status[CreatureStatus.MaxHP_base];
			Status[CreatureStatus.MaxHP] += (int)(Status[CreatureStatus.Temp_Con] / 6 * Status[CreatureStatus.Level]);
			base_maxhp = Status[CreatureStatus.MaxHP] - base_maxhp;
			Status[CreatureStatus.CurrentHP] += base_maxhp;

			// Only keys that were snapshotted are compared, and only the player hears the
			// messages.
			foreach (var v in oldstatus)
			{
				diff.Add(v.Key, Status[v.Key] - v.Value);
			}
			if (this == Game.Player)
			{
				ChangeStateMessage(diff);
			}
		}

		/// <summary>
		/// Fails without spending a turn if the creature is not on the dungeon's current level, or
		/// the target is off the map, not enterable, or occupied. The creature leaves its old tile
		/// before its coordinates change and is added to the new tile after them.
		/// </summary>
		public virtual bool Move(int xdiff, int ydiff, bool teleport = false)
		{
			if (IsState(CreatureState.Confuse) && !teleport)
			{
				// Confusion replaces the requested step with a random Dice(3) - 2 offset on each
				// axis. Teleport moves keep their exact offsets.
				xdiff = Rand.Dice(3) - 2;
				ydiff = Rand.Dice(3) - 2;
			}
			if (this.CurrentLevel != Game.CurrentDungeon.CurrentLevel)
			{
				return false;
			}
			if (this.X + xdiff < 0 || this.X + xdiff >= Level.Width)
			{
				return false;
			}
			if (this.Y + ydiff < 0 || this.Y + ydiff >= Level.Height)
			{
				return false;
			}
			Floor next = CurrentLevel.Floor(X + xdiff, Y + ydiff);
			if (!next.Terrain.StepIn())
			{
				return false;
			}
			if (next.HasCreature)
			{
				return false;
			}

			CurrentLevel.Floor(X, Y).Remove(this);
			this.X += xdiff;
			this.Y += ydiff;
			SetTurn(1);
			CurrentLevel.Floor(X, Y).Add(this);
			return true;
		}
		/// <summary>
		/// Names the attacker 'It' when it is invisible to a victim that cannot see invisible and
		/// is not a monster. Names the victim 'It' when it is invisible to the attacker. The first
		/// matching AttackType flag picks the verb. Weapon and Shoot name the right-hand item,
		/// Throw names the quiver item, and an empty slot falls back to plain 'attacks'.
		/// </summary>
		public string AttackMessage(AttackType type, Creature attacker)
		{
			string attackerstr = attacker.Name;
			string victimstr = Name;
			if (attacker.IsState(CreatureState.Invisible) && Status[CreatureStatus.SeeInvisible] == 0 && !IsState(CreatureState.SeeInvisible) && this.Type != CharacterType.Monster)
			{
				attackerstr = "It";
			}
			if (IsState(CreatureState.Invisible) && attacker.Status[CreatureStatus.SeeInvisible] == 0 && !attacker.IsState(CreatureState.SeeInvisible))
			{
				victimstr = "It";
			}
			if ((type & AttackType.Normal) == AttackType.Normal)
			{
				return attackerstr + " attacks " + victimstr;
			}
			if ((type & AttackType.Weapon) == AttackType.Weapon)
			{
				if (attacker.ItemSlot[Slot.RightHand] != null)
				{
					return attackerstr + " attacks " + victimstr + " with " + attacker.ItemSlot[Slot.RightHand].Name;
				}
				else
				{
					return attackerstr + " attacks " + victimstr;
				}
			}
			if ((type & AttackType.Bite) == AttackType.Bite)
			{
				return attackerstr + " bites " + victimstr;
			}
			if ((type & AttackType.Gaze) == AttackType.Gaze)
			{
				return attackerstr + " gazes " + victimstr;
			}
			if ((type & AttackType.Touch) == AttackType.Touch)
			{
				return attackerstr + " touches " + victimstr;
			}
			if ((type & AttackType.Shoot) == AttackType.Shoot)
			{
				if (attacker.ItemSlot[Slot.RightHand] != null)
				{
					return attackerstr + " shoots " + victimstr + " with " + attacker.ItemSlot[Slot.RightHand].Name;
				}
				else
				{
					return attackerstr + " attacks " + victimstr;
				}
			}
			if ((type & AttackType.Throw) == AttackType.Throw)
			{
				if (attacker.ItemSlot[Slot.Quiver] != null)
				{
					return attackerstr + " throws " + attacker.ItemSlot[Slot.Quiver].Name + " to " + victimstr;
				}
				else
				{
					return attackerstr + " attacks " + victimstr;
				}
			}
			return attackerstr + " attacks " + victimstr;
		}
		/// <param name="damage">威力</param>
		/// <param name="hit">命中率</param>
		/// <param name="attribute">属性</param>
		/// <param name="attacker">攻撃者</param>
		/// <param name="attackmessage">攻撃メッセージ</param>
		public bool GetDamage(int damage, int hit, Attribute attribute, string attacker, string attackmessage)
		{
			// The attack lands when the dodge roll is below hit. For example, with CurrentDodging
			// 20 and hit 15, some rolls dodge and others do not.
			int dodgingrnd = Rand.Dice((int)Status[CreatureStatus.CurrentDodging]);
			attackmessage += " " + ShowName;
			bool returnValue = false;

			if (dodgingrnd < hit)
			{
				attackmessage = calcurateDamage(damage, attribute, attackmessage);
				switch (attribute)
				{
				case Attribute.Fear:
					SetState(CreatureState.Fear, Rand.Dice(4, 6), true);
					break;
				case Attribute.Paralysis:
					SetState(CreatureState.Paralyze, Rand.Dice(300), true);
					break;
				case Attribute.Fire:
					FireAttack(damage, hit, Game.CurrentDungeon.CurrentLevelNum, GetDamaged);
					break;
				case Attribute.Cold:
					ColdAttack(damage, hit, Game.CurrentDungeon.CurrentLevelNum, GetDamaged);
					break;
				case Attribute.Acid:
					AcidAttack(damage, hit, Game.CurrentDungeon.CurrentLevelNum, GetDamaged);
					break;
				case Attribute.Elec:
					ElecAttack(damage, hit, Game.CurrentDungeon.CurrentLevelNum, GetDamaged);
					break;
				case Attribute.Water:
					WaterAttack(damage, hit, Game.CurrentDungeon.CurrentLevelNum, GetDamaged);
					break;
				case Attribute.Poison:
					PoisonAttack(damage, hit, Game.CurrentDungeon.CurrentLevelNum, GetDamaged);
					break;
				case Attribute.Nether:
					NetherAttack(damage, hit, Game.CurrentDungeon.CurrentLevelNum, GetDamaged);
					break;

				}

				if (Game.NextWorker == Game.Player)
				{
					Game.ShowPlayerMessage();
				}
				else
				{
					Game.ShowMessage();
				}
				// Death needs HP strictly below 0, so exactly 0 survives.
				if (Status[CreatureStatus.CurrentHP] < 0)
				{
					Destroyed(attacker);
				}
				returnValue = true;
			}
			else
			{
				// A miss is only reported when the victim is within line of sight 7 of the player.
				if (Utility.LineOfSight(this.P, Game.Player.P, 7))
				{
					Game.SendMessage(attacker + " miss " + ShowName + "\n", true);
				}
			}
			return returnValue;
		}
		/// <summary>
		/// The variant for creature attackers. Side effects scale with the attacker's Level, theft
		/// attributes apply, and a surviving victim may counterattack.
		/// </summary>
		public bool GetDamage(int damage, int hit, Attribute attribute, AttackType type, Creature attacker)
		{
			// A victim already below 0 HP takes no further hits and reports no hit.
			if (Status[CreatureStatus.CurrentHP] < 0)
			{
				return false;
			}
			string attackerstr = attacker.Name;
			string victimstr = Name;
			if (attacker.IsState(CreatureState.Invisible) && Status[CreatureStatus.SeeInvisible] == 0 && !IsState(CreatureState.SeeInvisible) && this.Type != CharacterType.Monster)
			{
				attackerstr = "It";
			}
			if (IsState(CreatureState.Invisible) && attacker.Status[CreatureStatus.SeeInvisible] == 0 && !attacker.IsState(CreatureState.SeeInvisible))
			{
				victimstr = "It";
			}
			int dodgingrnd = Rand.Dice((int)Status[CreatureStatus.CurrentDodging]);
			bool returnValue = false;

			if (dodgingrnd < hit)
			{
				string attackmessage = AttackMessage(type, attacker);
				attackmessage = calcurateDamage(damage, attribute, attackmessage);
				switch (attribute)
				{
				case Attribute.Fear:
					SetState(CreatureState.Fear, Rand.Dice(4, 6), true);
					break;
				case Attribute.Paralysis:
					SetState(CreatureState.Paralyze, Rand.Dice(300), true);
					break;
				case Attribute.Fire:
					FireAttack(damage, hit, (int)attacker.Status[CreatureStatus.Level], GetDamaged);
					break;
				case Attribute.Cold:
					ColdAttack(damage, hit, (int)attacker.Status[CreatureStatus.Level], GetDamaged);
					break;
				case Attribute.Acid:
					AcidAttack(damage, hit, (int)attacker.Status[CreatureStatus.Level], GetDamaged);
					break;
				case Attribute.Elec:
					ElecAttack(damage, hit, (int)attacker.Status[CreatureStatus.Level], GetDamaged);
					break;
				case Attribute.Water:
					WaterAttack(damage, hit, (int)attacker.Status[CreatureStatus.Level], GetDamaged);
					break;
				case Attribute.Poison:
					PoisonAttack(damage, hit, (int)attacker.Status[CreatureStatus.Level], GetDamaged);
					break;
				case Attribute.Nether:
					NetherAttack(damage, hit, (int)attacker.Status[CreatureStatus.Level], GetDamaged);
					break;
				case Attribute.StealGold:
					StealGoldAttack(damage, hit, attacker, GetDamaged);
					break;
				case Attribute.StealItem:
					StealItemAttack(damage, hit, attacker, GetDamaged);
					break;
				default:
					break;
				}

				if (Game.NextWorker == Game.Player)
				{
					Game.ShowPlayerMessage();
				}
				else
				{
					Game.ShowMessage();
				}
				if (Status[CreatureStatus.CurrentHP] < 0)
				{
					Destroyed(attacker);
				}
				else
				{
					// Only close attacks are answered. A thrown or shot hit never calls
					// CounterAttack, which does nothing in this base class.
					if (type != AttackType.Throw && type != AttackType.Shoot)
					{
						CounterAttack(attacker);
					}
				}
				returnValue = true;
			}
			else
			{
				if (Utility.LineOfSight(this.P, Game.Player.P, 7))
				{
					Game.SendMessage(attackerstr + " miss " + victimstr + "\n", true);
				}
			}
			return returnValue;
		}
		/// <summary>
		/// Applies the hit and records in GetDamaged whether HP fell. A zero damage value changes
		/// nothing and sends no message.
		/// </summary>
		private string calcurateDamage(int damage, Attribute attribute, string attackmessage)
		{
			GetDamaged = false;
			if (damage != 0)
			{
				double resistance = 0;

				switch (attribute)
				{
				case Attribute.Fire:
					resistance = Status[CreatureStatus.ResFire];
					break;
				case Attribute.Elec:
					resistance = Status[CreatureStatus.ResElec];
					break;
				case Attribute.Acid:
					resistance = Status[CreatureStatus.ResAcid];
					break;
				case Attribute.Cold:
					resistance = Status[CreatureStatus.ResCold];
					break;
				case Attribute.Poison:
					resistance = Status[CreatureStatus.ResPois];
					break;
				}
				// Each point of resistance divides damage by 3. For example, 30 fire damage with
				// ResFire 1 becomes 10, and with ResFire 2 becomes 3.
				damage = (int)(damage / Math.Pow(3, resistance));

				// The armour reduction is damage * AC / Dice(2, 20), never more than AC. With
				// damage 10 and AC 6, a roll of 20 reduces by 3 so 7 HP are lost. A roll of 5
				// gives 12, capped at 6, so 4 HP are lost.
				int ac = (int)Status[CreatureStatus.CurrentArmourClass];
				int reduce = damage * ac / Rand.Dice(2, 20);
				reduce = Math.Max(reduce / 5, reduce);
				reduce = Math.Min(reduce, ac);

				if (damage > reduce)
				{
					Status[CreatureStatus.CurrentHP] -= (damage - reduce);
				}
				if (damage <= reduce)
				{
					attackmessage += " but no damage.";
				}
				else
				{
					GetDamaged = true;
				}
				if (Utility.LineOfSight(this.P, Game.Player.P, 7))
				{
					Game.SendMessage(attackmessage + "\n", false);
				}
			}
			return attackmessage;
		}

		/// <summary>
		/// Each inventory item is exposed to the element with a base chance of 30 out of 100.
		/// Resistance 1 gives 10, resistance 2 gives 3, and resistance 3 or more gives 0.
		/// </summary>
		private void InventoryDestruction(Attribute attr)
		{
			double resistance = 0;
			int chance = 30;
			switch (attr)
			{
			case Attribute.Fire:
				resistance = Status[CreatureStatus.ResFire];
				break;
			case Attribute.Elec:
				resistance = Status[CreatureStatus.ResElec];
				break;
			case Attribute.Acid:
				resistance = Status[CreatureStatus.ResAcid];
				break;
			case Attribute.Cold:
				resistance = Status[CreatureStatus.ResCold];
				break;
			}
			if (resistance == 1)
			{
				chance /= 3;
			}
			if (resistance == 2)
			{
				chance /= 10;
			}
			if (resistance >= 3)
			{
				chance = 0;
			}
			// Walking from the end keeps the remaining indices valid if GetElement removes the
			// item from Inventory.
			for (int x = Inventory.Count; x > 0; x--)
			{
				Item it = Inventory[x - 1];
				int result = Rand.Dice(100);
				if (result < chance)
				{
					it.GetElement(attr, this);
				}
			}
		}

		/// <summary>
		/// Each equipped item is exposed with a base chance of 20: 6 at resistance 1, 2 at
		/// resistance 2, and 0 at 3 or more. Water uses 50 and never looks up a resistance.
		/// </summary>
		private void EquipDestruction(Attribute attr)
		{
			double resistance = 0;
			int chance = 20;
			switch (attr)
			{
			case Attribute.Fire:
				resistance = Status[CreatureStatus.ResFire];
				break;
			case Attribute.Elec:
				resistance = Status[CreatureStatus.ResElec];
				break;
			case Attribute.Acid:
				resistance = Status[CreatureStatus.ResAcid];
				break;
			case Attribute.Cold:
				resistance = Status[CreatureStatus.ResCold];
				break;
			case Attribute.Water:
				chance = 50;
				break;
			}
			if (resistance == 1)
			{
				chance /= 3;
			}
			if (resistance == 2)
			{
				chance /= 10;
			}
			if (resistance >= 3)
			{
				chance = 0;
			}

			foreach (var pair in ItemSlot)
			{
				if (pair.Value != null)
				{
					Item it = pair.Value;
					int result = Rand.Dice(100);
					if (result < chance)
					{
						it.GetElement(attr, this);
					}
				}
			}
			// Recalculates the stats so that changes to the equipped items made by GetElement are
			// applied.
			CalcurateEquipments();
		}

		/// <summary>
		/// On a damaging hit, one roll in three adds Dice(level) + 3 poison counts on top of any
		/// existing poison. The per-tick HP loss then comes from SetState.
		/// </summary>
		public void PoisonAttack(int damage, int hit, int level, bool GetDamaged)
		{
			if (GetDamaged && Rand.Dice(3) == 1)
			{
				if (Utility.LineOfSight(this.P, Game.Player.P, 7))
				{
					if (IsState(CreatureState.Poison))
					{
						Game.SendMessage(Name + " gets more Poisoned. \n", false);
					}
					else
					{
						Game.SendMessage(Name + " gets Poison. \n", false);
					}
				}
				SetState(CreatureState.Poison, Rand.Dice(level) + 3, false);
			}
		}

		/// <summary>
		/// Water only exposes equipped items. The inventory is left alone.
		/// </summary>
		public void WaterAttack(int damage, int hit, int level, bool GetDamaged)
		{
			if (GetDamaged)
			{
				//装備劣化
				EquipDestruction(Attribute.Water);
				if (Utility.LineOfSight(this.P, Game.Player.P, 7))
				{
					Game.SendMessage(ShowName + " is hit by water. \n", false);
				}
			}
		}

		public void AcidAttack(int damage, int hit, int level, bool GetDamaged)
		{
			if (GetDamaged)
			{
				//装備劣化
				EquipDestruction(Attribute.Acid);
				InventoryDestruction(Attribute.Acid);
				if (Utility.LineOfSight(this.P, Game.Player.P, 7))
				{
					Game.SendMessage(ShowName + " is hit by acid. \n", false);
				}
			}

		}

		public void FireAttack(int damage, int hit, int level, bool GetDamaged)
		{
			if (GetDamaged)
			{
				//装備劣化
				EquipDestruction(Attribute.Fire);
				InventoryDestruction(Attribute.Fire);
				if (Utility.LineOfSight(this.P, Game.Player.P, 7))
				{
					Game.SendMessage(ShowName + " is hit by fire. \n", false);
				}
			}
		}

		public void ColdAttack(int damage, int hit, int level, bool GetDamaged)
		{
			if (GetDamaged)
			{
				//装備劣化
				EquipDestruction(Attribute.Cold);
				InventoryDestruction(Attribute.Cold);
				if (Utility.LineOfSight(this.P, Game.Player.P, 7))
				{
					Game.SendMessage(ShowName + " is hit by cold. \n", false);
				}
			}
		}

		public void ElecAttack(int damage, int hit, int level, bool GetDamaged)
		{
			if (GetDamaged)
			{
				//装備劣化
				EquipDestruction(Attribute.Elec);
				InventoryDestruction(Attribute.Elec);
				if (Utility.LineOfSight(this.P, Game.Player.P, 7))
				{
					Game.SendMessage(ShowName + " is hit by lightning. \n", false);
				}
			}
		}

		/// <summary>
		/// Only players can be drained, one roll in five, losing level percent of their experience.
		/// For example, 1000 experience at level 10 loses 100.
		/// </summary>
		public void NetherAttack(int damage, int hit, int level, bool GetDamaged)
		{
			if (GetDamaged && Rand.Dice(5) == 1 && Type == CharacterType.Player)
			{
				int exp = (int)(Status[CreatureStatus.Experience] * level / 100.0);
				Status[CreatureStatus.Experience] -= exp;
				Game.SendMessage(Name + " feels Life Drained! \n");
			}
		}

		/// <summary>
		/// A contest of attacker Dex + speed + 2d6 against the victim's Dex + speed + 2d6. A
		/// negative margin fails, while a margin of 0 still steals.
		/// </summary>
		public void StealGoldAttack(int damage, int hit, Creature attacker, bool GetDamaged)
		{
			double chance = attacker.Status[CreatureStatus.Temp_Dex] + attacker.Status[CreatureStatus.CurrentSpeed] + Rand.Dice(2, 6);
			chance -= Status[CreatureStatus.Temp_Dex] + Status[CreatureStatus.CurrentSpeed] + Rand.Dice(2, 6);
			if (chance < 0)
			{
				return;
			}
			foreach (Item item in this.Inventory)
			{
				if (item.Itemtype == ItemType.Gold)
				{
					// Dice(10, margin) gold, capped at the stack size, is taken from the first
					// Gold item only. The thief then casts Teleport on itself with power 10.
					int amount = Rand.Dice(10, (int)chance);
					amount = Math.Min(amount, item.Data(ItemStatus.Stacks));
					item.Move(this, attacker, amount);
					Game.SendMessage(attacker.ShowName + " steals " + amount + " Gold. \n", false);
					Game.SendMessage("The thief flees laughing! \n", false);
					Spell.List[MonoRogue.SpellList.Teleport].Function(attacker, attacker, 10);
					break;
				}
			}
		}

		/// <summary>
		/// Uses the same Dex and speed contest as gold theft. An empty inventory also makes it
		/// fail.
		/// </summary>
		public void StealItemAttack(int damage, int hit, Creature attacker, bool GetDamaged)
		{
			double chance = attacker.Status[CreatureStatus.Temp_Dex] + attacker.Status[CreatureStatus.CurrentSpeed] + Rand.Dice(2, 6);
			chance -= Status[CreatureStatus.Temp_Dex] + Status[CreatureStatus.CurrentSpeed] + Rand.Dice(2, 6);
			if (chance < 0)
			{
				return;
			}
			if (Inventory.Count == 0)
			{
				return;
			}
			// The roll is used as a 1-based index. A stack of more than one loses Dice(min(5,
			// stacks)) items, and a single item is taken whole.
			int targetnumber = Rand.Dice(Inventory.Count);
			int num = 1;
			Item target = Inventory[targetnumber - 1];
			if (target.Stackable && target.Data(ItemStatus.Stacks) > 1)
			{
				num = Rand.Dice(Math.Min(5, target.Data(ItemStatus.Stacks)));
			}
			target.Move(this, attacker, num);
			// The name is refreshed after the move, so the message shows the new count.
			target.SetName();
			Game.SendMessage(attacker.ShowName + " steals " + target.ShowName + ". \n", false);
			Game.SendMessage("The thief flees laughing! \n", false);
			Spell.List[MonoRogue.SpellList.Teleport].Function(attacker, attacker, 10);
		}

		/// <summary>
		/// 回復処理（ダメージもこれで）
		/// </summary>
		/// <param name="heal">回復量</param>
		public void Heal(int heal)
		{
			// A negative heal lowers HP with no floor and no death check. Callers such as the
			// poison tick check for death themselves.
			Status[CreatureStatus.CurrentHP] += heal;
			if (Status[CreatureStatus.CurrentHP] > Status[CreatureStatus.MaxHP])
			{
				Status[CreatureStatus.CurrentHP] = Status[CreatureStatus.MaxHP];
			}
		}
		/// <summary>
		/// Called only by the creature-attacker GetDamage after a surviving close hit.
		/// </summary>
		public virtual void CounterAttack(Creature attacker)
		{
		}

		/// <summary>
		/// The string is the killer's name, shown in the death text. A monster drops its inventory
		/// and every equipped item onto its tile, then is removed from the tile and from Game. A
		/// player sees the message, waits for a key, gets a grave text with the depth, and the game
		/// quits.
		/// </summary>
		public void Destroyed(string str)
		{

			if (Utility.LineOfSight(this.P, Game.Player.P, 7))
			{
				Game.SendMessage(Name + " is dead \n", false);
			}
			if (Type == CharacterType.Monster)
			{
				// Drop changes Inventory, so the drops run over a copy of it.
				List<Item> invcopy = new List<Item>();

				foreach (Item item in this.Inventory)
				{
					invcopy.Add(item);
				}
				foreach (Slot item in Enum.GetValues(typeof(Slot)))
				{
					if (ItemSlot[item] == null)
					{
						continue;
					}
					else
					{
						invcopy.Add(ItemSlot[item]);
					}
				}
				for (int i = invcopy.Count; i > 0; i--)
				{
					invcopy[i - 1].Drop(this, UnderFoot);
				}
				UnderFoot.Remove(this);
				Game.Remove(this);
			}
			else if (Type == CharacterType.Player)
			{
				int depth = CurrentLevel.Depth;
				string floorName = depth.ToString() + "F";
				Game.SendMessage("You are killed by " + str + "\n", true);
				Game.InputChar();
				Game.ShowGrave("killed by " + str + " at " + floorName);
				Game.GameQuit_Force();
			}

		}

		public void Destroyed(Creature attacker)
		{
			// The killer gains the victim's whole Experience value before the death is processed.
			attacker.GetExperience((int)Status[CreatureStatus.Experience]);
			Destroyed(attacker.ShowName);
		}

		public void GetExperience(int exp)
		{
			Status[CreatureStatus.Experience] += exp;
		}

		public virtual void GainLevel()
		{
		}

		public bool GetItem(Item item)
		{
			// Picks the item up from the tile at X, Y on the dungeon's current level. Success
			// costs half a turn, and failure costs nothing.
			Floor area = Game.CurrentDungeon.CurrentLevel.Floor(X, Y);

			if (item.Get(this, area))
			{
				SetTurn(0.5);
				return true;
			}
			return false;
		}
		public bool DropItem(Item item)
		{
			// Drops the item onto UnderFoot. Success costs half a turn.
			if (item.Drop(this, UnderFoot))
			{
				SetTurn(0.5);
				return true;
			}
			return false;
		}
		public bool DropItem(Item item, int num)
		{

			// Drops num items from the stack. It has the same half-turn cost, charged only on
			// success.
			if (item.Drop(this, UnderFoot, num))
			{
				SetTurn(0.5);
				return true;
			}
			return false;

		}
		public void UseCalorie(int energy)
		{
			HungryStatus oldhungry = Hungry;

			// Hungry holds the summed Calorie data of the equipped items. It is added to the cost,
			// and the total cannot go below 0. For example, a cost of 5 with Hungry -10 burns
			// nothing.
			energy += (int)Status[CreatureStatus.Hungry];
			energy = Math.Max(0, energy);

			Status[CreatureStatus.Food] -= energy;
			if (Status[CreatureStatus.Food] < 0)
			{
				Status[CreatureStatus.Food] = 0;
			}

			// Only the player is told, and only on entering the Hungry, NearStarving or Starving
			// stage.
			if (this == Game.Player && oldhungry != Hungry)
			{
				switch (Hungry)
				{
				case HungryStatus.Hungry:
					Game.SendMessage(Name + " feels hungry.", false);
					break;
				case HungryStatus.NearStarving:
					Game.SendMessage(Name + " is near starving to death! ", false);
					break;
				case HungryStatus.Starving:
					Game.SendMessage(Name + " is starving! ", false);
					break;
				default:
					break;
				}
			}
		}
		public virtual void CheckLevelUp()
		{
		}

		/// <summary>
		/// Refuses anything that is not food, and refuses everything while Engorged. Otherwise it
		/// spends the item's UseTurn turns and adds its calories, capped at FoodMax.
		/// </summary>
		public bool Eat(Item item)
		{
			if (item.Itemtype != ItemType.Food)
			{
				Game.SendMessage(Name + "cannot eat it!", true);
				return false;
			}
			if (Hungry == HungryStatus.Engorged)
			{
				Game.SendMessage(Name + " is too full to eat something. ", true);
				return false;
			}
			SetTurn(item.Data(ItemStatus.UseTurn));
			Status[CreatureStatus.Food] += item.Data(ItemStatus.Calorie);
			Game.SendMessage(Name + " eats " + item.ShowName, true);

			if (Status[CreatureStatus.Food] > Status[CreatureStatus.FoodMax])
			{
				Status[CreatureStatus.Food] = Status[CreatureStatus.FoodMax];
			}
			return true;
		}
		/// <summary>
		/// A cursed item stays on. The slot is found by reference, and an item that is not equipped
		/// returns false with no turn spent.
		/// </summary>
		protected bool TakeOff(Item item)
		{
			if (item.Cursed)
			{
				if (this == Game.Player)
				{
					Game.SendMessage("Hmmm, it seems to be cursed.", false);
				}
				return false;
			}
			Slot slot = Slot.None;
			foreach (var v in ItemSlot)
			{
				if (v.Value == item)
				{
					slot = v.Key;
				}
			}
			if (slot == Slot.None)
			{
				return false;
			}
			else
			{
				// After the slot is emptied, the stats are rebuilt and one turn is spent.
				ItemSlot[slot] = null;
				Inventory.Add(item);
				CalcurateEquipments();
				SetTurn(1);
				return true;
			}

		}

		/// <summary>
		/// Only door terrain is tried. The result comes from Floor.Open, and no turn is spent here.
		/// </summary>
		protected bool DoorOpen(Direction dir)
		{
			Floor next = Utility.NextFloor(dir, this);
			if (!next.Terrain.IsDoor)
			{
				return false;
			}

			return next.Open();
		}
		/// <summary>
		/// Only door terrain is tried. The result comes from Floor.Close, and no turn is spent
		/// here.
		/// </summary>
		protected bool DoorClose(Direction dir)
		{
			Floor next = Utility.NextFloor(dir, this);
			if (!next.Terrain.IsDoor)
			{
				return false;
			}

			return next.Close();
		}

		/// <summary>
		/// Maps each flag to its counter key. Normal and any unlisted value return
		/// CreatureStatus.Last.
		/// </summary>
		public CreatureStatus GetStatus(CreatureState state)
		{
			switch (state)
			{
			case CreatureState.Berserk:
				return CreatureStatus.T_Berserk;
			case CreatureState.Bless:
				return CreatureStatus.T_Bless;
			case CreatureState.Blind:
				return CreatureStatus.T_Blind;
			case CreatureState.Confuse:
				return CreatureStatus.T_Confuse;
			case CreatureState.Cut:
				return CreatureStatus.T_Wounds;
			case CreatureState.Fear:
				return CreatureStatus.T_Fear;
			case CreatureState.Haste:
				return CreatureStatus.T_Haste;
			case CreatureState.Hero:
				return CreatureStatus.T_Hero;
			case CreatureState.Halluciation:
				return CreatureStatus.T_Halluciation;
			case CreatureState.Invisible:
				return CreatureStatus.T_Invisible;
			case CreatureState.Levitation:
				return CreatureStatus.T_Levitation;
			case CreatureState.Normal:
				break;
			case CreatureState.Paralyze:
				return CreatureStatus.T_Paralyze;
			case CreatureState.Poison:
				return CreatureStatus.T_Poison;
			case CreatureState.SeeInvisible:
				return CreatureStatus.T_SeeInvisible;
			case CreatureState.Sleep:
				return CreatureStatus.T_Sleep;
			case CreatureState.Slow:
				return CreatureStatus.T_Slow;
			case CreatureState.Stun:
				return CreatureStatus.T_Stun;
			case CreatureState.Telepathy:
				return CreatureStatus.T_Telepathy;
			default:
				break;
			}
			return CreatureStatus.Last;
		}
		public void SetState(CreatureState state, int turn)
		{
			// Adds to the current counter instead of replacing it.
			SetState(state, turn, false);
		}
		/// <summary>
		/// Messages are chosen from the counter's value before the change. A start message needs a
		/// counter of 0 and a positive turn. An end message needs counter + turn &lt;= 0. For
		/// example, Confuse at 1 ticked by -1 gives 0 and 'no longer confused'. Afterwards the
		/// counter is set or added to, and never left below 0.
		/// </summary>
		public void SetState(CreatureState state, int turn, bool overRide)
		{
			CreatureStatus cs = GetStatus(state);
			switch (state)
			{
			case CreatureState.Berserk:
				break;
			case CreatureState.Bless:
				break;
			case CreatureState.Blind:
				break;
			case CreatureState.Confuse:
				if (this.Type == CharacterType.Player)
				{
					if (Status[cs] == 0 && turn > 0)
					{
						Game.SendMessage(Name + " becomes confused. \n");
					}
					else if (Status[cs] + turn <= 0 && Status[cs] != 0)
					{
						Game.SendMessage(Name + " is no longer confused. \n");
					}
				}
				else
				{
					if (Utility.LineOfSight(this.P, Game.Player.P, 7))
					{
						if (Status[cs] == 0 && turn > 0)
						{
							Game.SendMessage(Name + " looks confused. \n");
						}
						else if (Status[cs] + turn <= 0 && Status[cs] != 0)
						{
							Game.SendMessage(Name + " looks no longer confused. \n");
						}
					}
				}
				break;
			case CreatureState.Cut:
				break;
			case CreatureState.Fear:
				if (this.Type == CharacterType.Player)
				{
					if (Status[cs] == 0 && turn > 0)
					{
						Game.SendMessage(Name + " flees in terror. \n");
					}
					else if (Status[cs] + turn <= 0 && Status[cs] != 0)
					{
						Game.SendMessage(Name + " is no longer frightened. \n");
					}
				}
				else
				{
					if (Utility.LineOfSight(this.P, Game.Player.P, 7))
					{
						if (Status[cs] == 0 && turn > 0)
						{
							Game.SendMessage(Name + " flees in terror. \n");
						}
						else if (Status[cs] + turn <= 0)
						{
							Game.SendMessage(Name + " looks no longer frightened. \n");
						}
					}
				}

				break;
			case CreatureState.Haste:
				break;
			case CreatureState.Hero:
				break;
			case CreatureState.Halluciation:
				break;
			case CreatureState.Invisible:
				break;
			case CreatureState.Levitation:
				break;
			case CreatureState.Normal:
				break;
			case CreatureState.Paralyze:
				// UpdateStatus ticks with -1, so routine countdowns are silent. Any other call,
				// including a new paralysis, shows its message and waits for a key.
				if (turn != -1)
				{
					if (this.Type == CharacterType.Player)
					{
						if (Hungry != HungryStatus.Starving)
						{
							Game.SendMessage(Name + " feel paralyzed ! \n");
						}
						else
						{
							Game.SendMessage(Name + " is fainted for starving ! \n");
						}
					}
					else
					{
						if (Status[cs] + turn <= 0 && Utility.LineOfSight(this.P, Game.Player.P, 7))
						{
							Game.SendMessage(Name + " looks no longer paralysed. \n");
						}
					}
					Game.InputChar();
				}
				break;
			case CreatureState.Poison:
				// Poison takes 1 HP on any call when the counter before the change is even or
				// above 15. This includes the call that adds poison. For example, a counter of 6
				// hurts and a counter of 5 does not.
				if (Status[cs] % 2 == 0 || Status[cs] > 15)
				{
					Heal(-1);
					if (Utility.LineOfSight(this.P, Game.Player.P, 7))
					{
						Game.SendMessage(Name + " feel sick. \n");
					}
					if (Status[CreatureStatus.CurrentHP] < 0)
					{
						Destroyed("poison");
					}
				}
				if (Status[cs] + turn <= 0 && Utility.LineOfSight(this.P, Game.Player.P, 7))
				{
					Game.SendMessage(Name + " no longer poisoned. \n");
				}
				break;
			case CreatureState.SeeInvisible:
				break;
			case CreatureState.Sleep:
				break;
			case CreatureState.Slow:
				break;
			case CreatureState.Stun:
				break;
			case CreatureState.Telepathy:
				break;
			default:
				break;
			}
			if (overRide)
			{
				Status[cs] = turn;
			}
			if (!overRide)
			{
				Status[cs] += turn;
			}
			if (Status[cs] < 0)
			{
				Status[cs] = 0;
			}
		}

		/// <summary>
		/// Expects an item in the right hand. A throwable item adds 7% of Str and Dex as dice. For
		/// example, Str 18 and Dex 15 give (int)1.26 + (int)1.05 = 2, so Dice(2). Any other item
		/// uses a flat HitBonus.
		/// </summary>
		public void Throw()
		{
			int hit = 0;
			int damage = 0;

			double str = 0;
			double tempstr = 0;
			double dex = 0;
			double tempdex = 0;

			Item item = ItemSlot[Slot.RightHand];
			//投げ物
			if (item.Throwable)
			{
				str = Status[CreatureStatus.Temp_Str] * 0.07;
				tempstr = Status[CreatureStatus.Temp_Str] * 0.07;
				dex = Status[CreatureStatus.Temp_Dex] * 0.07;
				tempdex = Status[CreatureStatus.Temp_Dex] * 0.07;
				hit = Rand.Dice((int)tempstr + (int)tempdex) + Rand.Dice((int)Status[CreatureStatus.HitBonus]);
				damage = Rand.Dice((int)str + (int)dex) + Rand.Dice((int)Status[CreatureStatus.DamageBonus]);
			}
			else
			{
				hit = (int)Status[CreatureStatus.HitBonus];
				damage = Rand.Dice((int)Status[CreatureStatus.DamageBonus]);
			}
			Position pos = this.SetTarget();
			// Time and food are spent only when the target is in line of sight.
			if (Utility.LineOfSight(this.P, pos))
			{
				item.Shoot(this, pos, 10, false, hit, damage, AttackType.Throw);
				CheckLevelUp();
				SetTurn(1);
				UseCalorie(5);
			}

		}
		/// <summary>
		/// Fires or throws the quiver item, which must be a Weapon-type item. Damage starts from
		/// DiceNum dice of DiceSide faces plus its bonus. Stones with a sling count as ammo rather
		/// than thrown items.
		/// </summary>
		public void Fire()
		{
			AttackType attacktype = AttackType.Shoot;
			int hit = 0;
			int damage = 0;
			int hitweapon = 0;
			int damageweapon = 0;
			int damagequiver = 0;
			int hitquiver = 0;

			double str = 0;
			double tempstr = 0;
			double dex = 0;
			double tempdex = 0;
			//矢やボルト
			if (ItemSlot[Slot.Quiver] == null)
			{
				return;
			}

			Item quiver = ItemSlot[Slot.Quiver];
			if (quiver.Itemtype != ItemType.Weapon)
			{
				return;
			}



			damagequiver = Rand.Dice(quiver.Data(ItemStatus.DiceNum), quiver.Data(ItemStatus.DiceSide));
			damagequiver += quiver.Data(ItemStatus.DamageBonus);
			hitquiver = quiver.Data(ItemStatus.HitBase) + quiver.Data(ItemStatus.HitBonus);

			bool stoneandsling = false;
			//石と投石紐
			if (quiver.BaseItemName == "stone" && ItemSlot[Slot.RightHand] != null && ItemSlot[Slot.RightHand].BaseItemName == "sling")
			{
				stoneandsling = true;
			}

			// A hand-thrown quiver item uses the 7% factors and a rolled DamageBonus. Ammo instead
			// needs a ranged launcher in the right hand and adds DamageBonus flat.
			if (quiver.Throwable && !stoneandsling)
			{
				str = Status[CreatureStatus.Temp_Str] * 0.07;
				tempstr = Status[CreatureStatus.Temp_Str] * 0.07;
				dex = Status[CreatureStatus.Temp_Dex] * 0.07;
				tempdex = Status[CreatureStatus.Temp_Dex] * 0.07;
				attacktype = AttackType.Throw;
				hit = hitquiver + Rand.Dice((int)tempstr + (int)tempdex) + (int)Status[CreatureStatus.HitBonus];
				damage = damagequiver + Rand.Dice((int)str + (int)dex) + Rand.Dice((int)Status[CreatureStatus.DamageBonus]);

			}
			else if (quiver.IsAmmo)
			{
				if (ItemSlot[Slot.RightHand] == null)
				{
					return;
				}
				Item weapon = ItemSlot[Slot.RightHand];
				if (weapon.Itemtype != ItemType.Weapon)
				{
					return;
				}

				if (!weapon.Ranged)
				{
					return;
				}

				damageweapon = weapon.Data(ItemStatus.DamageBonus);
				hitweapon = weapon.Data(ItemStatus.HitBase) + weapon.Data(ItemStatus.HitBonus);

				// The launcher must match its ammo, or the shot is refused with a message. An
				// unknown launcher returns silently. With a bow, Str 16 and Dex 20 give hit dice
				// (int)4 + (int)5 = 9 and damage dice (int)2.4 + (int)3 = 5.
				switch (weapon.BaseItemName)
				{
				case "sling":
					if (quiver.BaseItemName != "stone")
					{
						Game.SendMessage("Your Weapon is not suitable for this Ammo. \n");
						return;
					}
					str = Status[CreatureStatus.Temp_Str] * 0.15;
					tempstr = Status[CreatureStatus.Temp_Str] * 0.15;
					dex = Status[CreatureStatus.Temp_Dex] * 0.15;
					tempdex = Status[CreatureStatus.Temp_Dex] * 0.25;

					break;
				case "bow":
					if (quiver.BaseItemName != "arrow" && quiver.BaseItemName != "silver arrow")
					{
						Game.SendMessage("Your Weapon is not suitable for the Ammo. \n");
						return;
					}
					str = Status[CreatureStatus.Temp_Str] * 0.15;
					tempstr = Status[CreatureStatus.Temp_Str] * 0.25;
					dex = Status[CreatureStatus.Temp_Dex] * 0.15;
					tempdex = Status[CreatureStatus.Temp_Dex] * 0.25;
					break;
				case "crossbow":
					if (quiver.BaseItemName != "crossbow bolt")
					{
						Game.SendMessage("Your Weapon is not suitable for the Ammo. \n");
						return;
					}
					str = Status[CreatureStatus.Temp_Str] * 0.1;
					tempstr = Status[CreatureStatus.Temp_Str] * 0.15;
					dex = Status[CreatureStatus.Temp_Dex] * 0.1;
					tempdex = Status[CreatureStatus.Temp_Dex] * 0.15;
					break;
				default:
					return;
				}

				hit = hitquiver + hitweapon + Rand.Dice((int)tempstr + (int)tempdex) + (int)Status[CreatureStatus.HitBonus];
				damage = damagequiver + damageweapon + Rand.Dice((int)str + (int)dex) + (int)Status[CreatureStatus.DamageBonus];
			}
			else
			{
				return;
			}
			Position pos = this.SetTarget();
			if (Utility.LineOfSight(this.P, pos))
			{
				quiver.Shoot(this, pos, 10, false, hit, damage, attacktype);
				CheckLevelUp();
				SetTurn(1);
				UseCalorie(5);
			}
		}
		/// <summary>
		/// Fires a beam that penetrates and does not hit the shooter.
		/// </summary>
		public void Fire(Attribute attr, int hit, int dam)
		{
			Fire(attr, hit, dam, true, false);
		}
		/// <summary>
		/// Builds a Beam from this creature toward SetTarget and fires it. No turn or food is spent
		/// here.
		/// </summary>
		public void Fire(Attribute attr, int hit, int dam, bool isPenetrate, bool selfHit)
		{
			Beam b = new Beam(this, this.SetTarget(), attr, hit, dam, isPenetrate, selfHit);
			b.Fire();
		}
	}
}
