/*
 * Runs each monster's turn and creates monsters for a level. The static constructor builds shared
 * behaviour delegates once. DoAction, called per turn, first checks the player's level and the
 * sleep state, then picks exactly one delegate by flag priority, and redraws if the player can see
 * the monster. Those delegates rely on DoAttack, Move and TryDoorOpen, each of which reports
 * whether the turn was spent. The first Create picks a random kind whose level fits the dungeon
 * depth. The second copies that kind's data into Status, equips gear by flags, and finishes with
 * CalcurateEquipments.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MonoRogue
{
    /// <summary>
    /// Instances come only from the static Create methods because the constructor is private;
    /// everything else about a monster is set there after construction.
    /// </summary>
    public class Monster : Creature
    {
        /// <summary>
        /// Holds the same list object as the monster kind's data, so every monster of one kind
        /// shares it; adding or removing entries here changes all of them.
        /// </summary>
        public List<MonsterAttack> Attacks;
        
        /// <summary>
        /// Copied from the kind's data at creation; read bit by bit through IsFlagged to choose
        /// behaviour and starting gear.
        /// </summary>
        public MonsterFlags Flags;
        
        /// <summary>
        /// Set by DoAttack after a real attack round and read by the Bat behaviour to flee on its
        /// next turn; Initiallize resets it.
        /// </summary>
        public bool Attacked { get; set; }

        #region static MonsterAI

        /// <summary>
        /// Shared by all monsters and assigned once in the static constructor; DoAction discards
        /// the bool each delegate returns.
        /// </summary>
        public static MonsterAI Normal, NormalAttack, NormalWalk;
        public static MonsterAI Bat, Gridbug, Mold, Dragon, Humanoid;

        static Monster()
        {
            // Melee first, otherwise walk toward the player; it returns false after an attack and
            // true after walking.
            Normal = new MonsterAI(monster =>
            {
                if (NormalAttack.Invoke(monster)) return false;
                NormalWalk(monster); return true;
            });

            // Tries each Direction value in enum order and stops at the first neighbour where
            // DoAttack returns true, so it attacks at most once per call.
            NormalAttack = new MonsterAI(monster =>
            {
                foreach (Direction dir in Enum.GetValues(typeof(Direction)))
                    if (monster.DoAttack(dir)) return true;
                return false;
            });

            // Steps toward the player one square at a time, trying the direct step first and then
            // gradually less direct ones, and opens a door instead when a step is blocked.
            NormalWalk = new MonsterAI(monster =>
            {
                // Each delta is the sign of the player's offset: player at (10,5) and monster at
                // (7,8) give dx = 1, dy = -1.
                int dx = 0, dy = 0;
                if (Game.Player.X < monster.X) dx = -1; if (Game.Player.X > monster.X) dx = 1;
                if (Game.Player.Y < monster.Y) dy = -1; if (Game.Player.Y > monster.Y) dy = 1;

                // A door is tried only after the move in that same direction fails. With dx = 1,
                // dy = -1 the order is (1,-1), (1,0), (0,-1), (1,-1) again, (1,1), (-1,-1) and
                // (1,-1) again.
                if (monster.Move(dx, dy)) return true;
                if (monster.TryDoorOpen(Utility.DiffToDir(dx, dy))) return true;
                
                if (monster.Move(dx, 0)) return true;
                if (monster.TryDoorOpen(Utility.DiffToDir(dx, 0))) return true;
                
                if (monster.Move(0, dy)) return true;
                if (monster.TryDoorOpen(Utility.DiffToDir(0, dy))) return true;
                
                if (monster.Move(dx, -1)) return true;
                if (monster.TryDoorOpen(Utility.DiffToDir(dx, -1))) return true;
                
                if (monster.Move(dx, 1)) return true;
                if (monster.TryDoorOpen(Utility.DiffToDir(dx, 1))) return true;
                
                if (monster.Move(-1, dy)) return true;
                if (monster.TryDoorOpen(Utility.DiffToDir(-1, dy))) return true;
                
                if (monster.Move(1, dy)) return true;
                if (monster.TryDoorOpen(Utility.DiffToDir(1, dy))) return true;

                // Every candidate failed, so the monster waits one full turn instead of acting.
                monster.SetTurn(1.0); return true;
            });

            // Hit-and-run: after landing an attack the bat tries to step away before doing
            // anything else, then attacks or approaches like NormalWalk but never opens doors.
            Bat = new MonsterAI(monster =>
            {
                // A neighbouring square is acceptable only if none of its own neighbours holds the
                // player. If no such square is free, Attacked stays true and the flight is retried
                // next turn.
                if (monster.Attacked == true)
                {
                    foreach (Direction dir in Enum.GetValues(typeof(Direction)))
                    {
                        bool nearplayer = false;
                        Floor nextfloor = Utility.NextFloor(dir, monster);
                        foreach (Direction backdir in Enum.GetValues(typeof(Direction)))
                        {
                            Floor backfloor = Utility.NextFloor(backdir, nextfloor.P, monster.CurrentLevel);
                            if (backfloor.TopCharacter.Type == CharacterType.Player) nearplayer = true;
                        }
                        if (nearplayer == false && monster.Move(nextfloor.X - monster.X, nextfloor.Y - monster.Y))
                        {
                            monster.Attacked = false; return true;
                        }
                    }
                }

                // Reached when the bat was not fleeing or could not flee.
                if (NormalAttack.Invoke(monster)) return true;
                
                int dx = 0, dy = 0;
                if (Game.Player.X < monster.X) dx = -1; if (Game.Player.X > monster.X) dx = 1;
                if (Game.Player.Y < monster.Y) dy = -1; if (Game.Player.Y > monster.Y) dy = 1;
                
                if (monster.Move(dx, dy)) return true;
                
                if (monster.Move(dx, 0)) return true;
                if (monster.Move(0, dy)) return true;
                if (monster.Move(dx, -1)) return true;
                if (monster.Move(dx, 1)) return true;
                if (monster.Move(-1, dy)) return true;
                if (monster.Move(1, dy)) return true;
                
                monster.SetTurn(1.0); return true;
            });

            // Grid bugs attack and move only along the four orthogonal directions; diagonal
            // neighbours are never checked.
            Gridbug = new MonsterAI(monster =>
              {
                  if (monster.DoAttack(Direction.Right)) return true;
                  if (monster.DoAttack(Direction.Left)) return true;
                  if (monster.DoAttack(Direction.Up)) return true;
                  if (monster.DoAttack(Direction.Down)) return true;

                  int dx = 0, dy = 0;
                  if (Game.Player.X < monster.X) dx = -1; if (Game.Player.X > monster.X) dx = 1;
                  if (Game.Player.Y < monster.Y) dy = -1; if (Game.Player.Y > monster.Y) dy = 1;

                  // Horizontal movement is preferred, so a grid bug lines up on the player's
                  // column before closing vertically.
                  if (monster.Move(dx, 0)) return true;
                  if (monster.Move(0, dy)) return true;

                  monster.SetTurn(1.0); return true;
              });

            // Never moves. It attacks an adjacent player or else waits a turn; DoAction also gives
            // this behaviour to Mimic monsters.
            Mold = new MonsterAI(monster =>
            {
                foreach (Direction dir in Enum.GetValues(typeof(Direction)))
                    if (monster.DoAttack(dir)) return true;
                monster.SetTurn(1.0); return true;
            });

            // Melee when adjacent. Otherwise, with line of sight, it spends the turn on a fire
            // Beam aimed at the player's position, and walks only when neither applies.
            Dragon = new MonsterAI(monster =>
            {
                if (NormalAttack.Invoke(monster)) return true;
                if (Utility.LineOfSight(monster.P, Game.Player.P))
                {
                    Beam beam = new Beam(monster, Game.Player.P, Attribute.Fire, 100, 100);
                    beam.Fire(); return true;
                }
                NormalWalk(monster); return true;
            });

            Humanoid = new MonsterAI(monster =>
            {
                if (NormalAttack.Invoke(monster)) return true;
                // Shooting needs the player within LineOfShoot range 7 and something in the
                // quiver. The quiver item must have unknown curse status or not be cursed. A
                // Dice(100) roll below 60 is also required; otherwise it walks.
                if (Utility.LineOfShoot(monster.P, Game.Player.P, 7) && monster.ItemSlot[Slot.Quiver] != null)
                    if (monster.ItemSlot[Slot.Quiver].BUC_Known == false || monster.ItemSlot[Slot.Quiver].Cursed == false)
                        if (Rand.Dice(100) < 60)
                        {
                            monster.Fire(); return true;
                        }
                NormalWalk(monster); return true;
                
            });
        }
        #endregion

        /// <summary>
        /// Passes CharacterType.Monster to Creature so other code, such as DoAttack's player check,
        /// can tell creature kinds apart on a floor.
        /// </summary>
        Monster(Level level, Floor floor, DrawInfo drawinfo) : base(level, floor, drawinfo, CharacterType.Monster) { }

        public override void Initiallize()
        {
            Attacked = false;
        }

        /// <summary>
        /// True only when every bit of flag is set, so a combined mask needs all its flags; for
        /// Flags = Bat | Invisible, IsFlagged(Bat) is true.
        /// </summary>
        public bool IsFlagged(MonsterFlags flag)
        {
            return ((Flags & flag) == flag);
        }

        /// <summary>
        /// Order matters: the level check and sleep can end the turn before any behaviour runs, and
        /// the invisibility state is refreshed before acting.
        /// </summary>
        public override void DoAction()
        {
            //プレイヤーと別の階にいるなら、動かない
            if (CurrentLevel != Game.Player.CurrentLevel)
            {
                SetTurn(1); return;
            }

            //睡眠処理
            if (IsState(CreatureState.Sleep))
            {
                // A Dice(100) roll below 10 ends sleep. IsState is then checked again, so the
                // monster acts this same turn only if sleep really ended.
                if (Rand.Dice(100) < 10)
                    SetState(CreatureState.Sleep, -1, false);
                if (IsState(CreatureState.Sleep))
                {
                    SetTurn(1); return;
                }

            }

            //透明処理
            if (IsFlagged(MonsterFlags.Invisible))
                SetState(CreatureState.Invisible, 3, true);


            // The first matching flag wins, so a monster flagged both Bat and Dragon behaves as a
            // Bat. Monsters with none of these flags fall back to Normal as well.
            if (IsFlagged(MonsterFlags.Bat))
                Bat.Invoke(this);
            else if (IsFlagged(MonsterFlags.Dragon))
                Dragon.Invoke(this);
            else if (IsFlagged(MonsterFlags.Mimic))
                Mold.Invoke(this);
            else if (IsFlagged(MonsterFlags.Mold))
                Mold.Invoke(this);
            else if (IsFlagged(MonsterFlags.Gridbug))
                Gridbug.Invoke(this);
            else if (IsFlagged(MonsterFlags.Humanoid))
                Humanoid.Invoke(this);
            else if (IsFlagged(MonsterFlags.Normal))
                Normal.Invoke(this);
            else
                Normal.Invoke(this);


            // Redraws only when the player can see this monster, so off-screen turns cost no
            // drawing.
            if (Utility.LineOfSight(this.P, Game.Player.P))
            {
                Game.Player.CheckLight();
                Game.NormalDraw();
            }
        }

        /// <summary>
        /// Aims at the player only while in line of sight; otherwise it returns its own position.
        /// </summary>
        public override Position SetTarget()
        {
            if (Utility.LineOfSight(this.P, Game.Player.P))
                return Game.Player.P;
            else return this.P;
        }

        /// <summary>
        /// Returns true whenever the turn is used up on the player, including a fear-frozen turn.
        /// It returns false if the neighbour is not the player or confusion made it miss, so
        /// callers move on to other options.
        /// </summary>
        public bool DoAttack(Direction dir)
        {
            Floor floor = Utility.NextFloor(dir, this);
            
            if (floor.TopCharacter.Type == CharacterType.Player)
            {
                // While confused, the attack goes ahead only on a Dice(8) roll of exactly 1;
                // otherwise the caller keeps trying other directions or moves.
                if (IsState(CreatureState.Confuse) && Rand.Dice(8) != 1) 
                    return false;
                // Fear still spends the turn and returns true, but the message is sent only if the
                // player is within sight range 7.
                if (IsState(CreatureState.Fear))
                {
                    if (Utility.LineOfSight(this.P, Game.Player.P, 7))
                        Game.SendMessage(this.ShowName + " fails attack in terror!", false);
                    SetTurn(1); return true;
                }

                Game.Player.CheckLight();
                Game.NormalDraw();
                
                int attacks = 0;
                double turn = 0.0;
                for (int a = 0; a < this.Attacks.Count; a++)
                {
                    MonsterAttack attack = this.Attacks[a];
                    // Counter-attack entries are skipped here and used only by CounterAttack.
                    if ((attack.Type & AttackType.CounterAttack) == AttackType.CounterAttack) continue;

                    int damage = (int)this.Status[CreatureStatus.DamageBonus];
                    int hit = (int)this.Status[CreatureStatus.HitBonus];
                    // A Weapon attack without a right-hand item falls back to the attack's own
                    // dice, so unarmed monsters still deal damage.
                    if (attack.Type != AttackType.Weapon || this.ItemSlot[Slot.RightHand] == null)
                    {
                        damage += Rand.Dice(attack.DiceNum, attack.DiceSide);
                        // A zero-sided attack deals no damage at all, dropping even the
                        // DamageBonus added above.
                        if (attack.DiceSide == 0) damage = 0;
                    }
                    else
                    {
                        Item weapon = this.ItemSlot[Slot.RightHand];
                        damage += Rand.Dice(weapon.Data(ItemStatus.DiceNum), weapon.Data(ItemStatus.DiceSide));
                        damage += weapon.Data(ItemStatus.DamageBonus);
                        hit += weapon.Data(ItemStatus.HitBase) + weapon.Data(ItemStatus.HitBonus);
                    }

                    Game.Player.GetDamage(damage, hit, attack.Attribute, attack.Type, this);
                    // Time cost adds up over attacks: two attacks with AttackSpeed 100 give
                    // SetTurn(2).
                    turn += attack.AttackSpeed / 100;
                    attacks++;
                }

                // The monster had only counter attacks, so it spends one turn and Attacked stays
                // unset.
                if (attacks == 0)
                {
                    SetTurn(1); return true;
                }

                SetTurn(turn);

                // Lets the Bat behaviour flee on its next turn.
                this.Attacked = true;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Hits the attacker with every counter-attack entry. Unlike DoAttack, a zero-sided entry
        /// still deals its DamageBonus.
        /// </summary>
        public override void CounterAttack(Creature attacker)
        {
            int a;
            for (a = 0; a < this.Attacks.Count; a++)
            {
                MonsterAttack attack = this.Attacks[a];
                if ((attack.Type & AttackType.CounterAttack) != AttackType.CounterAttack) continue;

                int damage = (int)this.Status[CreatureStatus.DamageBonus];
                int hit = (int)this.Status[CreatureStatus.HitBonus];
                if (attack.Type != AttackType.Weapon || this.ItemSlot[Slot.RightHand] == null)
                {
                    damage += Rand.Dice(attack.DiceNum, attack.DiceSide);
                }
                else
                {
                    Item weapon = this.ItemSlot[Slot.RightHand];
                    damage += Rand.Dice(weapon.Data(ItemStatus.DiceNum), weapon.Data(ItemStatus.DiceSide));
                    damage += weapon.Data(ItemStatus.DamageBonus);
                    hit += weapon.Data(ItemStatus.HitBase) + weapon.Data(ItemStatus.HitBonus);
                }

                attacker.GetDamage(damage, hit, attack.Attribute, attack.Type, this);
            }

            // After the loop a equals Attacks.Count, so the redraw runs whenever the monster has
            // any attacks, counter or not.
            if (a != 0)
            {
                Game.Player.CheckLight();
                Game.NormalDraw();
            }
        }

        /// <summary>
        /// Opening a door costs one full turn and counts as the monster's action for NormalWalk.
        /// </summary>
        public bool TryDoorOpen(Direction dir)
        {
            Floor floor = Utility.NextFloor(dir, this);

            if (floor.Terrain.IsDoor)
            {
                floor.Open(); SetTurn(1); return true;
            }

            return false;
        }

        #region Monster Generation
        /// <summary>
        /// Rerolls until some kind qualifies, so it returns only through the named overload.
        /// </summary>
        public static Monster Create(Level level, Floor floor)
        {
            // The depth itself plus a small random margin: at depth 9 a roll of 6 gives 6 / 3 + 9
            // = 11. Depths below 3 make the dice size 0.
            int max_level = Rand.Dice(3, level.Depth / 3) / 3 + level.Depth;
            while (true)
            {
                int number = Rand.Dice(MonsterData.Namelist.Count - 1);
                MonsterData mondata = MonsterData.List[MonsterData.NumToName(number)];

                bool amuletofyender = false;
                // Game.Player can be null, for example before the player exists; that is treated
                // as not holding the amulet.
                if (Game.Player != null) amuletofyender = Game.Player.HasAmuletofYender;
                // A kind qualifies when its Level plus Rare fits under max_level; once the player
                // holds the amulet, every kind qualifies.
                if (mondata.Level + mondata.Rare <= max_level || amuletofyender)
                {
                    // A kind whose Level is under half the depth is rerolled on a Dice(100) roll
                    // below 50.
                    if (mondata.Level * 2 < level.Depth && Rand.Dice(100) < 50) continue; //弱いモンスターは出現制限
                    return Create(level, floor, MonsterData.NumToName(number));
                }
            }
        }

        /// <summary>
        /// Builds a monster of the named kind on the given floor; the floor must not already hold a
        /// creature.
        /// </summary>
        public static Monster Create(Level level, Floor floor, string name)
        {
            if (floor.HasCreature)
            {
                throw new Exception();
            }

            MonsterData mondata = MonsterData.List[name];
            Monster monster = new Monster(level, floor, new DrawInfo(mondata.ConsoleChar, mondata.Color, ConsoleColor.Black, 0));

            // Monsters deeper than 27 get a flat bonus: at depth 30 it is 3, added to speed,
            // level, armour class, dodging and each stat.
            int monster_add = Math.Max(level.Depth - 27, 0);
            monster.Attacks = mondata.Attacks;
            monster.CurrentLevel = level;
            monster.Status[CreatureStatus.BaseSpeed] = (mondata.BaseSpeed + monster_add);
            monster.Status[CreatureStatus.CurrentSpeed] = (mondata.BaseSpeed + monster_add);
            monster.Status[CreatureStatus.HitDice] = mondata.HitDice;
            monster.Status[CreatureStatus.Level] = (mondata.Level + monster_add);
            // A MaxHP of -1 means rolled hit points, Level dice of HitDice sides, using the kind's
            // unboosted Level; any other value is used as given.
            if (mondata.MaxHP == -1)
                monster.Status[CreatureStatus.MaxHP_base] = Rand.Dice(mondata.Level, mondata.HitDice);
            else
                monster.Status[CreatureStatus.MaxHP_base] = mondata.MaxHP;
            monster.Status[CreatureStatus.MaxHP] = monster.Status[CreatureStatus.MaxHP_base];
            monster.Status[CreatureStatus.CurrentHP] = monster.Status[CreatureStatus.MaxHP_base];
            monster.Status[CreatureStatus.DamageBonus] = 0;
            monster.Status[CreatureStatus.HitBonus] = 0;
            monster.Status[CreatureStatus.BaseArmourClass] = (mondata.ArmourClass + monster_add);
            monster.Status[CreatureStatus.BaseDodging] = (mondata.Dodging + monster_add);
            
            monster.Status[CreatureStatus.Base_Str] = (mondata.Str + monster_add);
            monster.Status[CreatureStatus.Base_Int] = (mondata.Int + monster_add);
            monster.Status[CreatureStatus.Base_Wiz] = (mondata.Wiz + monster_add);
            monster.Status[CreatureStatus.Base_Dex] = (mondata.Dex + monster_add);
            monster.Status[CreatureStatus.Base_Con] = (mondata.Con + monster_add);
            monster.Status[CreatureStatus.Base_Chr] = (mondata.Chr + monster_add);
            monster.Status[CreatureStatus.Temp_Str] = (mondata.Str + monster_add);
            monster.Status[CreatureStatus.Temp_Int] = (mondata.Int + monster_add);
            monster.Status[CreatureStatus.Temp_Wiz] = (mondata.Wiz + monster_add);
            monster.Status[CreatureStatus.Temp_Dex] = (mondata.Dex + monster_add);
            monster.Status[CreatureStatus.Temp_Con] = (mondata.Con + monster_add);
            monster.Status[CreatureStatus.Temp_Chr] = (mondata.Chr + monster_add);
            // The int cast is applied before multiplying. At Level 4, 1.5^4 = 5.0625 becomes 5,
            // and with ExperienceRate 200 that gives 5 * 200 / 100 = 10.
            monster.Status[CreatureStatus.Experience] = (int)Math.Pow(1.5, monster.Status[CreatureStatus.Level]) * mondata.ExperienceRate / 100;
            monster.Name = mondata.Name;
            monster.ShowName = mondata.Name;
            monster.Flags = mondata.Flags;
            // Monsters flagged ASleep start asleep, and DoAction then keeps them idle until a wake
            // roll succeeds.
            if (monster.IsFlagged(MonsterFlags.ASleep))
                monster.SetState(CreatureState.Sleep, 10, true);
            if (monster.IsFlagged(MonsterFlags.Regeneration))
                monster.Status[CreatureStatus.Regeneration]++;


            // Gear helpers all write ItemSlot, so with several gear flags the later call
            // overwrites the slots the earlier one filled.
            if (monster.IsFlagged(MonsterFlags.Mimic))
                monster.MonFlag_Mimic();
            if (monster.IsFlagged(MonsterFlags.Dragon))
                monster.MonFlag_Dragon();
            if (monster.IsFlagged(MonsterFlags.ElfGear))
                monster.MonFlag_ElfGear();
            if (monster.IsFlagged(MonsterFlags.DwarfGear))
                monster.MonFlag_DwarfGear();
            if (monster.IsFlagged(MonsterFlags.OrcGear))
                monster.MonFlag_OrcGear();
            if (monster.IsFlagged(MonsterFlags.OgreWeapon))
                monster.MonFlag_OgreWeapon();
            if (monster.IsFlagged(MonsterFlags.GnomeWeapon))
                monster.MonFlag_GnomeWeapon();
            if (monster.IsFlagged(MonsterFlags.CentaurWeapon))
                monster.MonFlag_CentaurWeapon();
            if (monster.IsFlagged(MonsterFlags.GoblinWeapon))
                monster.MonFlag_GoblinWeapon();
            if (monster.IsFlagged(MonsterFlags.KoboldWeapon))
                monster.MonFlag_KoboldWeapon();

            // Called once every slot has been filled, so all equipment set above is included.
            monster.CalcurateEquipments();
            return monster;
        }

        /// <summary>
        /// The random item goes on the floor under the monster, not into its inventory.
        /// </summary>
        void MonFlag_Mimic()
        {
            Item item = Item.CreateRandomItem();
            this.UnderFoot.Put(item);
        }
        /// <summary>
        /// A Dice(100) roll below 30 adds dragon scale to the inventory rather than equipping it.
        /// </summary>
        void MonFlag_Dragon()
        {
            if (Rand.Dice(100) < 30)
            {
                Item item = Item.Create(ArmourName.DragonScale);
                this.Inventory.Add(item);
            }
        }
        /// <summary>
        /// One Dice(2, 6) roll picks the weapon and another picks the armour; a roll of 8 or more
        /// keeps the defaults set first.
        /// </summary>
        void MonFlag_DwarfGear()
        {
            int rand = Rand.Dice(2, 6);
            Item right_hand = Item.Create(WeaponName.PickAxe);
            Item quiver = Item.Create(WeaponName.HandAxe);
            // Only a roll under 3 replaces both slots, with a crossbow and bolts. Rolls of 3–4
            // give a battle axe and 5–7 a mattock, both keeping the hand axe in the quiver.
            if (rand < 3)
            {
                right_hand = Item.Create(WeaponName.CrossBow);
                quiver = Item.Create(WeaponName.Bolt);
            }
            else if (rand < 5) right_hand = Item.Create(WeaponName.BattleAxe);
            else if (rand < 8) right_hand = Item.Create(WeaponName.Mattock);
            this.ItemSlot[Slot.RightHand] = right_hand;
            this.ItemSlot[Slot.Quiver] = quiver;

            rand = Rand.Dice(2, 6);
            Item body_armour = Item.Create(ArmourName.RingMail);
            if (rand < 3) body_armour = Item.Create(ArmourName.PlateMail);
            else if (rand < 5) body_armour = Item.Create(ArmourName.BandedMail);
            else if (rand < 8) body_armour = Item.Create(ArmourName.ChainMail);

            this.ItemSlot[Slot.BodyArmour] = body_armour;
        }
        /// <summary>
        /// Same roll thresholds as dwarves. A bow comes with arrows, while every other weapon keeps
        /// darts in the quiver.
        /// </summary>
        void MonFlag_ElfGear()
        {
            int rand = Rand.Dice(2, 6);
            Item right_hand = Item.Create(WeaponName.Dagger);
            Item quiver = Item.Create(WeaponName.Dart);
            if (rand < 3)
            {
                right_hand = Item.Create(WeaponName.Bow);
                quiver = Item.Create(WeaponName.Arrow);
            }
            else if (rand < 5) right_hand = Item.Create(WeaponName.BroadSword);
            else if (rand < 8) right_hand = Item.Create(WeaponName.ShortSword);
            this.ItemSlot[Slot.RightHand] = right_hand;
            this.ItemSlot[Slot.Quiver] = quiver;

            rand = Rand.Dice(2, 6);
            Item body_armour = Item.Create(ArmourName.LeatherArmour);
            Item left_hand = Item.Create(ArmourName.Buckler);
            // A roll under 3 gives scale mail and a shield. Rolls of 3–4 give scale mail and 5–7
            // ring mail, both keeping the buckler.
            if (rand < 3)
            {
                body_armour = Item.Create(ArmourName.ScaleMail);
                left_hand = Item.Create(ArmourName.Shield);
            }
            else if (rand < 5) body_armour = Item.Create(ArmourName.ScaleMail);
            else if (rand < 8) body_armour = Item.Create(ArmourName.RingMail);

            this.ItemSlot[Slot.BodyArmour] = body_armour;
            this.ItemSlot[Slot.LeftHand] = left_hand;
        }
        /// <summary>
        /// Orcs get no quiver item, so the Humanoid behaviour never shoots for a monster equipped
        /// only by this.
        /// </summary>
        void MonFlag_OrcGear()
        {
            int rand = Rand.Dice(2, 6);
            Item right_hand = Item.Create(WeaponName.Mace);
            if (rand < 3) right_hand = Item.Create(WeaponName.BroadSword);
            else if (rand < 5) right_hand = Item.Create(WeaponName.Flail);
            else if (rand < 8) right_hand = Item.Create(WeaponName.ShortSword);
            this.ItemSlot[Slot.RightHand] = right_hand;

            rand = Rand.Dice(2, 6);
            Item body_armour = Item.Create(ArmourName.LeatherArmour);
            if (rand < 3) body_armour = Item.Create(ArmourName.PlateMail);
            else if (rand < 5) body_armour = Item.Create(ArmourName.ChainMail);
            else if (rand < 8) body_armour = Item.Create(ArmourName.RingMail);
            this.ItemSlot[Slot.BodyArmour] = body_armour;
        }
        /// <summary>
        /// Always a giant club, with no roll.
        /// </summary>
        void MonFlag_OgreWeapon()
        {
            Item right_hand = Item.Create(WeaponName.GiantClub);
            this.ItemSlot[Slot.RightHand] = right_hand;
        }
        void MonFlag_GnomeWeapon()
        {
            int rand = Rand.Dice(2, 6);
            Item right_hand = Item.Create(WeaponName.Spear);
            if (rand < 3) right_hand = Item.Create(WeaponName.Glaive);
            else if (rand < 5) right_hand = Item.Create(WeaponName.Halberd);
            else if (rand < 8) right_hand = Item.Create(WeaponName.Flail);
            this.ItemSlot[Slot.RightHand] = right_hand;
        }
        /// <summary>
        /// The arrow stack size is changed to a Dice(5, 5) roll; the monster is passed along as the
        /// owner of that change.
        /// </summary>
        void MonFlag_CentaurWeapon()
        {
            Item right_hand = Item.Create(WeaponName.Bow);
            Item quiver = Item.Create(WeaponName.Arrow); quiver.ChangeStack(Rand.Dice(5, 5), this);
            this.ItemSlot[Slot.RightHand] = right_hand;
            this.ItemSlot[Slot.Quiver] = quiver;
        }
        /// <summary>
        /// A roll under 7 on Dice(2, 6) gives a club. Only then can a second roll under 5 put
        /// another club in the quiver; otherwise no weapon is given.
        /// </summary>
        void MonFlag_GoblinWeapon()
        {
            if (Rand.Dice(2, 6) < 7)
            {
                Item right_hand = Item.Create(WeaponName.Club);
                this.ItemSlot[Slot.RightHand] = right_hand;
                if (Rand.Dice(2, 6) < 5)
                {
                    Item quiver = Item.Create(WeaponName.Club);
                    this.ItemSlot[Slot.Quiver] = quiver;
                }
            }
        }
        /// <summary>
        /// Same two-roll pattern as goblins, with a dagger in hand and darts in the quiver.
        /// </summary>
        void MonFlag_KoboldWeapon()
        {
            if (Rand.Dice(2, 6) < 7)
            {
                Item right_hand = Item.Create(WeaponName.Dagger);
                this.ItemSlot[Slot.RightHand] = right_hand;
                if (Rand.Dice(2, 6) < 5)
                {
                    Item quiver = Item.Create(WeaponName.Dart);
                    this.ItemSlot[Slot.Quiver] = quiver;
                }
            }
        }
        #endregion
    }
}
