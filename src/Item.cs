/*
 * Models a single game item, with its stats kept in one table keyed by ItemStatus, and implements
 * everything an item does: stacking, moving between characters and floors, equipping, shooting,
 * blessing and cursing, enchanting, identifying and naming. The static Create overloads and
 * Create* pickers make every item and set up its table, glyph, material and optional activation
 * delegate, then call SetName. Any code that changes a visible stat, the stack count or an
 * identification flag calls SetName again, because Name is also what Get compares when merging
 * stacks. Moves go through Move, which splits a stack, pulls the item from an inventory or clears
 * it from an equipment slot, and finishes with dest.Add. Random creation draws from cumulative
 * weight tables returned by the ItemRarelity overloads.
 */
using System;
using System.Collections.Generic;

namespace MonoRogue
{
    /// <summary>
    /// Items sort by their ItemType through CompareTo, and they occupy a single 1x1 cell as a
    /// NonCreature character.
    /// </summary>
    public class Item : NonCreature, IComparable
    {

        #region ItemData

        /// <summary>
        /// The constructor adds a key for every ItemStatus value, so indexer reads and += updates
        /// on this table never miss a key, and all stats start at 0 unless set otherwise.
        /// </summary>
        private Dictionary<ItemStatus, int> _data // Store Item data. Not I want, but I dont know better way and...
        {
            get;
            set;
        }
        #endregion
        #region Constructor

        /// <summary>
        /// Private because items are only built through the static Create overloads and Divide,
        /// which fill in type, name and stats after this base setup.
        /// </summary>
        private Item(DrawInfo drawinfo, ItemProperty property)
            : base(1, 1, drawinfo, CharacterType.Item) // Item size = 1x1
        {
            this.InventoryMax = 0;
            this._data = new Dictionary<ItemStatus, int>();
            foreach(ItemStatus a in Enum.GetValues(typeof(ItemStatus)))
            {
                this._data.Add(a,0);
            } 
            // A stack count of -1 marks the item as non-stackable, and Stackable tests for it.
            // Create methods overwrite it with 1 or more for items that stack.
            this._data[ItemStatus.Stacks] = -1;
            this._data[ItemStatus.BUCState] = (int)BUCState.UnCursed;
            this._data[ItemStatus.Identified] = (int)IdentState.UnIdentified;
            this.ItemEgo = String.Empty;

            this.Property = property;
        }
        #endregion

        #region Property
        /// <summary>
        /// Holds the material, which elemental damage is routed through, and the activation
        /// delegate that Use calls. The delegate is null for items that cannot be activated.
        /// </summary>
        private ItemProperty Property{ get; set; }

        public ItemType Itemtype { get; private set; }

        public string BaseItemName{ get; private set; }

        /// <summary>
        /// Placed directly in front of BaseItemName by SetName with no separator added, and only
        /// once Ego_Known is set.
        /// </summary>
        public string ItemEgo { get; set; }

        /// <summary>
        /// Weapons store EquipType as RightHand|LeftHand. That combined value is reported as
        /// RightHand, so equipping treats weapons as right-hand items. Any other stored value,
        /// including the two-ring combination, is returned unchanged.
        /// </summary>
        public Slot Slot // For call  easily
        {
            get
            {
                Slot slot = (Slot)this._data[ItemStatus.EquipType];
                if(slot == (Slot.RightHand | Slot.LeftHand)){
                    slot = Slot.RightHand;
                }
                return slot;
            }
        }

        /// <summary>
        /// True for any stack count of 0 or more. Only the -1 set in the constructor means
        /// non-stackable.
        /// </summary>
        public bool Stackable
        {
            get
            {
                if(this._data[ItemStatus.Stacks] < 0)                    
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Adjusts the stack by num, which is usually -1 after a use. When the count drops below 1
        /// the item is removed from that character's inventory. For example, eating the last of a
        /// stack of 1 brings it to 0 and removes it. Non-stackable items are left untouched.
        /// </summary>
        public void ChangeStack(int num, Character character)
        {
            if(!this.Stackable){
                return;
            }
            this._data[ItemStatus.Stacks] += num;
            if(this._data[ItemStatus.Stacks] < 1){
                character.Inventory.Remove(this);
            }
            return;
        }

        /// <summary>
        /// Adds num to the charge and clamps the result at 0, so a wand at 1 charge given -3 ends
        /// at 0, not -2.
        /// </summary>
        public void ChangeCharge(int num)
        {
            this._data[ItemStatus.Charge] += num;
            if(this._data[ItemStatus.Charge] < 0){
                this._data[ItemStatus.Charge] = 0;
            }
            return;
        }

        /// <summary>
        /// Use calls the activation delegate without checking it, so Use must only be called when
        /// this returns true.
        /// </summary>
        public bool Activatable
        {
            get
            {
                if(this.Property.Activation == null){
                    return false;
                }
                return true;
            }
        }

        #endregion

        #region Action
        /// <summary>
        /// The result is whatever the item's activation delegate returns. The food delegate made by
        /// Create(FoodName) always returns true, whether or not eating succeeded.
        /// </summary>
        public bool Use(Creature user)
        {
            return this.Property.Activation(user, this);
        }

        public bool Destroy(Creature user) // when Item vanished
        {
            return true;
        }

        /// <summary>
        /// Makes a copy of this item holding num units. Every table entry is copied, then the stack
        /// is overwritten, and the copy gets the same material, activation, names and type. The
        /// caller must lower this item's own stack, as Move does.
        /// </summary>
        private Item Divide(int num)
        {
            // A new ItemProperty is built around the same material and activation, so the copy
            // behaves like the original when used or damaged.
            Item ret = new Item(this.DrawInfo, new ItemProperty(this.Property.Material, this.Property.Activation));
            foreach(ItemStatus a in Enum.GetValues(typeof(ItemStatus)))
            {
                ret._data[a] = this._data[a];
            }
            ret._data[ItemStatus.Stacks] = num;
            ret.BaseItemName = this.BaseItemName;
            ret.ItemEgo  = this.ItemEgo;
            ret.Itemtype = this.Itemtype;
            // Renamed after the stack is set, so ShowName shows the new count.
            ret.SetName();

            return ret;
        }

        /// <summary>
        /// Moves num units from src to dest and returns whether anything moved. Partial stacks are
        /// split off. Whole items are taken from src's inventory or, for creatures, from an
        /// equipment slot, where a curse can block the move.
        /// </summary>
        public bool Move(Character src, Character dest, int num)
        {
            // Split case: with 10 arrows and num 3, this keeps 7 and hands dest a new 3-arrow
            // item. Non-stackable items hold -1, so for any num of -1 or more they never take this
            // branch.
            if (this._data[ItemStatus.Stacks] > num)
            {
                this._data[ItemStatus.Stacks] -= num;
                dest.Add(this.Divide(num));
                this.SetName();
                return true;
            }
            // Whole-item move from the inventory, when num covers the full stack. This includes
            // the -1 that Drop(user, floor) passes for a non-stackable item, since -1 <= -1.
            if (src.Inventory.Contains(this))
            {
                if (this._data[ItemStatus.Stacks] <= num)
                {
                    src.Inventory.Remove(this);
                    dest.Add(this);
                    this.SetName();
                    return true;
                }
            }
            else
            {
                // The item is not in the inventory, so for monsters and the player the equipment
                // slots are searched. Other kinds of character return false here.
                if (src.Type == CharacterType.Monster || src.Type == CharacterType.Player)
                {
                    Creature creature = (Creature)src;
                    if (creature.ItemSlot.ContainsValue(this))
                    {
                        foreach (KeyValuePair<Slot, Item> pair in creature.ItemSlot)
                        {
                            if (pair.Value == this)
                            {
                                // A cursed item stays in its slot while CurrentHP is 0 or more.
                                // Once HP is below zero it can be taken off like any other.
                                if(this.Cursed && creature.Status[CreatureStatus.CurrentHP] >= 0)
                                {
                                    if(creature == Game.Player){
                                        Game.SendMessage("Hmmm, it seems to be cursed.", true);
                                    }else{
                                        Game.SendMessage(this.ShowName + " sticks to " + creature.ShowName +"'s hand", true);
                                    }
                                    return false;
                                }
                                // Only whole stacks leave a slot this way. Smaller amounts were
                                // already split off by the first branch.
                                if (this._data[ItemStatus.Stacks] <= num)
                                {
                                    // The slot key is re-added with null instead of being left
                                    // deleted, so ItemSlot still has an entry that Equip and Get
                                    // can index or test for null. The loop is left by the return
                                    // right after, so changing the dictionary during the foreach
                                    // does no harm.
                                    creature.ItemSlot.Remove(pair.Key);
                                    creature.ItemSlot.Add(pair.Key,null);
                                    dest.Add(this);
                                    // Equipment totals must be recalculated once the slot is
                                    // empty, or the creature keeps the removed item's bonuses.
                                    creature.CalcurateEquipments();
                                    this.SetName();
                                    return true;
                                }
                            }
                        }
                    }
                }

            }
            return false;
        }

        /// <summary>
        /// Dropping is just a Move onto the floor, which acts as the destination character.
        /// </summary>
        public bool Drop(Creature user, Floor floor, int num)
        {
            return this.Move(user, floor, num);
        }

        /// <summary>
        /// Drops the whole stack. For a non-stackable item this passes -1, which still satisfies
        /// Move's whole-item checks.
        /// </summary>
        public bool Drop(Creature user, Floor floor)
        {
            return this.Drop(user, floor, this._data[ItemStatus.Stacks]);
        }

        /// <summary>
        /// Picks this item up from the floor into user's equipment or inventory. It returns false
        /// if the item is not on that floor or there is no room.
        /// </summary>
        public bool Get(Creature user, Floor floor)
        {
            bool is_full = false;
            
            // Inventory fullness is checked before anything else, but the two merge loops below
            // ignore it, because merging adds to an existing entry instead of adding a new one.
            if (user.Inventory.Count >= user.InventoryMax)
            {
                is_full = true;
            }
            if (floor.Stack.Contains(this))
            {
                if (this.Stackable)
                {
                    // Stackable items first merge into a matching equipped item, such as a
                    // quivered stack, and then into a matching inventory item. The picked-up
                    // object is removed from the floor and only its count is kept.
                    foreach(KeyValuePair<Slot,Item> pair in user.ItemSlot)
                    {
                        if(pair.Value == null)
                        {
                            continue;
                        }
                        // Matching is by the full Name text, so copies that differ in known BUC
                        // state or identification details do not merge. A stack count, which only
                        // affects ShowName, does not matter.
                        if(pair.Value.Name == this.Name){     
                            floor.Stack.Remove(this);
                            pair.Value._data[ItemStatus.Stacks]+= this._data[ItemStatus.Stacks];
                            pair.Value.SetName();
                            return true;
                        }
                    }
                    foreach (Item item in user.Inventory)
                    {
                        if (item.Name == this.Name)
                        {
                            floor.Stack.Remove(this);
                            item._data[ItemStatus.Stacks] += this._data[ItemStatus.Stacks];
                            item.SetName();
                            return true;
                        }
                    }
                    // No existing stack matched, so the item needs its own inventory entry and a
                    // full inventory refuses it.
                    if (is_full)
                    {
                        if(user == Game.Player){                        
                            Game.SendMessage(user.Name + " has too many items!", true);
                        }
                        return false;
                    }
                    floor.Stack.Remove(this);
                    user.Inventory.Add(this);
                    this.SetName();
                    return true;
                }
                else
                {
                    // Non-stackable items always take a new inventory entry, so fullness alone
                    // decides.
                    if(is_full)
                    {
                        if(user == Game.Player)
                        {
                            Game.SendMessage(user.Name + " has too many items!",true);
                        }
                        return false;
                    }
                    floor.Stack.Remove(this);
                    user.Inventory.Add(this);
                    this.SetName();
                    return true;
                }
            }
            // The item was not in this floor's stack.
            return false;
        }

        /// <summary>
        /// Equips this item on user, taking it out of source's inventory. It returns false for
        /// items with no slot, a hand conflict, no free ring slot, too much weight, or a cursed
        /// item already in the target slot.
        /// </summary>
        public bool Equip(Creature user, Character source)
        {
            if (this.Slot == Slot.None)
            {
                return false;
            }
            Slot equip = this.Slot;
            // Weapons report RightHand, so they go to the right hand. An item whose HandsInfo is
            // Yes cannot go there while the left hand holds something.
            if ((this.Slot & Slot.RightHand) == Slot.RightHand)
            {
                equip = Slot.RightHand;
                if (this.Data(ItemStatus.HandsInfo)==(int)Answer.Yes && user.ItemSlot[Slot.LeftHand]!=null)
                {
                    if(user == Game.Player){
                        Game.SendMessage( user.ShowName + " needs third arm to equip it!", false);
                    }
                    return false;
                }
            }
            // The reverse conflict: an item that belongs only in the left hand is refused while
            // the right hand holds an item whose HandsInfo is Yes.
            if (this.Slot == Slot.LeftHand && user.ItemSlot[Slot.RightHand] != null && user.ItemSlot[Slot.RightHand].Data(ItemStatus.HandsInfo)==(int)Answer.Yes)
            {
                if(user == Game.Player){
                    Game.SendMessage( user.ShowName + " needs third arm to equip it!", false);
                }
                return false;
            }
            // Rings are created with both ring bits in EquipType and are caught by the LeftRing
            // test here. The right ring slot is used if free, then the left, and equipping fails
            // when both are taken.
            if ((this.Slot & Slot.RightRing) == Slot.RightHand || (this.Slot & Slot.LeftRing) == Slot.LeftRing)
            {
                if (user.ItemSlot[Slot.RightRing] == null)
                {
                    equip = Slot.RightRing;
                }
                else if (user.ItemSlot[Slot.LeftRing] == null)
                {
                    equip = Slot.LeftRing;
                }
                else
                {
                    return false;
                }
            }
            // The weight limit is ten times the temporary strength. With Temp_Str 12 the limit is
            // 120, so weight 120 passes and 121 is refused.
            if (this.Data(ItemStatus.Weight) > user.Status[CreatureStatus.Temp_Str] * 10)
            {
                // The refusal is announced only when Utility.LineOfSight between the user and the
                // player succeeds within range 7.
                if (Utility.LineOfSight(user.P ,Game.Player.P , 7)){
                    Game.SendMessage(this.ShowName + " is too heavy for " + user.ShowName+"!",false);
                }
                return false;
            }
            // A cursed item already in the slot blocks the swap, and the attempt reveals its BUC
            // state. A non-cursed occupant goes into user's own inventory with no capacity check.
            if (user.ItemSlot[equip] != null)
            {
                Item item = user.ItemSlot[equip];

                if(item.Cursed){
                    if(!item.BUC_Known){
                        item.Ident_BUC();
                    }
                    if(user == Game.Player){
                        Game.SendMessage("Hmmm, it seems to be cursed.", false);
                    }
                    return false;
                }
                user.Inventory.Add(item);
            }
            // The slot is written only after all checks have passed, so a refused equip leaves
            // both source and user unchanged.
            source.Inventory.Remove(this);
            user.ItemSlot[equip] = this;
            user.CalcurateEquipments();
            // Equipping reveals information: rings become fully identified, while weapons and
            // armour show their base values. A cursed item reveals its BUC state, and the ego is
            // always revealed.
            if(this.Itemtype == ItemType.Rings){
                this.Identify();
            }else if(this.Itemtype == ItemType.Weapon || this.Itemtype == ItemType.Armors)
            {
                this.Ident_Value();
            }
            if(this.Cursed){
                if(!this.BUC_Known){
                    this.Ident_BUC();
                }
                if(user == Game.Player){
                    Game.SendMessage("Oops! It feels deathly cold!" ,false);
                }
            }
            this.Ident_Ego();
            // One SetName at the end picks up every identification change made above.
            this.SetName();
            return true;
        }

        /// <summary>
        /// Puts a throwable or ammo item in the Quiver slot. Any item already there goes to user's
        /// inventory. Curses are not checked here.
        /// </summary>
        public bool Quiver(Creature user, Character source)
        {
            if(!this.Throwable && !this.IsAmmo)
            {
                return false;
            }
            Slot quiver = Slot.Quiver;
            if(user.ItemSlot[quiver] != null)
            {
                user.Inventory.Add(user.ItemSlot[quiver]);
            }
            source.Inventory.Remove(this);
            user.ItemSlot[quiver] = this;
            return true;
        }

        /// <summary>
        /// Read-only access to any stat. Every ItemStatus key exists, so no lookup fails.
        /// </summary>
        public int Data(ItemStatus status)
        {
            return this._data[status];
        }

        /// <summary>
        /// Returns an empty string for any stored value other than the three known states. SetName
        /// prefixes this text, plus a space, when the BUC state is known.
        /// </summary>
        public string BUC
        {
            get
            {
                switch((BUCState)(this._data[ItemStatus.BUCState]))
                {
                    case BUCState.Blessed:
                        return "Blessed";
                    case BUCState.UnCursed:
                        return "UnCursed";
                    case BUCState.Cursed:
                        return "Cursed";
                    default:
                        break;
                }
                return String.Empty;
            }
        }

        public bool Cursed
        {
            get
            {
                return (this.Data(ItemStatus.BUCState) == (int)BUCState.Cursed);
            }
        }

        /// <summary>
        /// Sends one unit of this item along the line from the user toward target, at most MaxRange
        /// long. Hit, dam and type go to GetDamage, and the item always ends up dropped on a floor
        /// unless the line is empty or the item is cursed.
        /// </summary>
        public bool Shoot(Creature user, Position target, int MaxRange, bool penerate, int hit, int dam, AttackType type)
        {
            
            List<Floor> FloorLine = Utility.LineOfSight_List(user.P , target, MaxRange);
            if(FloorLine == null){
                return false;
            }
            // A cursed missile is not fired at all. Its BUC state is revealed only when the
            // identification value is exactly UnIdentified, so an item with other identification
            // bits already set is not updated.
            if(this.Cursed){
                Game.SendMessage("The curse prevent " + user.ShowName + "'s shoot!",true);
                if(this.IdentState == IdentState.UnIdentified){
                    this.Ident_BUC();
                }
                return false;
            }
            // The line is walked in order. The user's own cell is skipped, and the first creature
            // that GetDamage reports as hit receives the drop.
            for(int i=0;i<FloorLine.Count;i++){
                Floor floor = FloorLine[i];
                if(floor.HasCreature)
                {
                    if(floor.TopCharacter == user){
                        continue;
                    }
                    Creature creature = floor.Creature;
                    // When GetDamage returns false the missile keeps flying past that creature
                    // toward later cells.
                    if(creature.GetDamage(dam,hit,Attribute.None,type,user)){
                        // Dropping one unit splits it off through Move. With 12 quivered arrows,
                        // 11 stay in the quiver and a 1-arrow item lands on this floor. A single
                        // item leaves its slot or inventory entirely.
                        this.Drop(user, floor, 1);
                        return true;
                    }
                }
                else if(floor.Terrain.Los_Block)
                {
                    // A blocking cell stops the missile in the cell before it. If the very first
                    // cell blocks, there is no earlier cell, so the item lands on the blocking
                    // cell itself.
                    if(i == 0)
                    {
                        this.Drop(user, floor, 1);
                    }
                    else
                    {
                        this.Drop(user, FloorLine[i - 1], 1);
                    }
                    return true;
                }
            }
            // Nothing stopped the missile, so it lands on the target's floor of the current level.
            this.Drop(user, Game.CurrentDungeon.CurrentLevel.Floor(target.X, target.Y),1);
            return true;
        }

        /// <summary>
        /// Returns the raw identification value as an IdentState. It can be a combination of the
        /// Known bits set by the Ident_* methods.
        /// </summary>
        public IdentState IdentState
        {
            get
            {
                return (IdentState)this._data[ItemStatus.Identified];
            }
        }

        /// <summary>
        /// Throwable, Ranged and IsAmmo each compare one stored flag with Answer.Yes, as written by
        /// the Create overloads.
        /// </summary>
        public bool Throwable
        {
            get
            {
                return (this._data[ItemStatus.Throwable])==(int)Answer.Yes;
            }
        } 

        public bool Ranged
        {
            get
            {
                return (this._data[ItemStatus.Ranged])==(int)Answer.Yes;
            }
        } 

        public bool IsAmmo
        {
            get
            {
                return (this._data[ItemStatus.Ammo])==(int)Answer.Yes;
            }
        } 
        #endregion

        #region IComparable メンバ

        /// <summary>
        /// Orders items by the numeric value of their ItemType, so sorting groups items of the same
        /// type. Passing something other than an Item throws an InvalidCastException from the cast.
        /// </summary>
        public int CompareTo(object item)
        {
            return (int)this.Itemtype - (int)((Item)item).Itemtype;
        }

        #endregion
        #region enchant

        /// <summary>
        /// Only a cursed item changes, and it becomes uncursed, not blessed. Blessed and uncursed
        /// items return false untouched.
        /// </summary>
        public bool RemoveCurse() // If item cursed return true
        {
            if(this.Cursed)
            {
                this._data[ItemStatus.BUCState] = (int)BUCState.UnCursed;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Moves one step up: Cursed becomes UnCursed and UnCursed becomes Blessed.
        /// </summary>
        public void Bless()
        {
            // The state is read once before both checks. Otherwise a cursed item would pass the
            // second check after the first one changed it, and jump straight to Blessed in a
            // single call.
            BUCState state = (BUCState)this._data[ItemStatus.BUCState];

            if(state == BUCState.Cursed)
            {
                this._data[ItemStatus.BUCState] = (int)BUCState.UnCursed;
            }

            if(state == BUCState.UnCursed)
            {
                this._data[ItemStatus.BUCState] = (int)BUCState.Blessed;
            }
        }

        /// <summary>
        /// One step down, the mirror of Bless, again testing the state read before any change.
        /// Calling it on an already cursed item does nothing.
        /// </summary>
        public void Curse()
        {
            BUCState state = (BUCState)this._data[ItemStatus.BUCState];

            if(state == BUCState.Blessed)
            {
                this._data[ItemStatus.BUCState] = (int)BUCState.UnCursed;
            }

            if(state == BUCState.UnCursed)
            {
                this._data[ItemStatus.BUCState] = (int)BUCState.Cursed;
            }
        }

        /// <summary>
        /// Armour only. Each call adds one level to all four protection counters. The dragon
        /// armours made by Create also set ProtectPoison, which this leaves alone.
        /// </summary>
        public void ProtectArmor()
        {  
            if (this.Itemtype != ItemType.Armors)
            {
                return;
            }
            this._data[ItemStatus.ProtectFire] += 1;
            this._data[ItemStatus.ProtectAcid] += 1;
            this._data[ItemStatus.ProtectCold] += 1;
            this._data[ItemStatus.ProtectElec] += 1;
        }

        /// <summary>
        /// Elemental damage lowers armour's AC bonus by 1. For a weapon, a Dice(100) roll below 50
        /// lowers HitBonus, and any other roll lowers DamageBonus.
        /// </summary>
        public void DamagedByElement()
        {
            if (this.Itemtype == ItemType.Armors)
            {
                this._data[ItemStatus.ArmourClassBonus] -= 1;
                Game.SendMessage(this.ShowName + " get damaged!", false);
            }

            if (this.Itemtype == ItemType.Weapon)
            {
                if (Rand.Dice(100) < 50)
                {
                    this._data[ItemStatus.HitBonus] -= 1;
                }
                else
                {
                    this._data[ItemStatus.DamageBonus] -= 1;
                }
                Game.SendMessage(this.ShowName + " get damaged!", false);
            }
        }

        /// <summary>
        /// Armour only. The curse is always removed first, then num attempts are made, each adding
        /// 1 to the AC bonus when Dice rolled with the current bonus comes out below 4.
        /// </summary>
        public void EnchantArmour(Creature user, int num)
        {
            if(this.Itemtype != ItemType.Armors)
            {
                return;
            }
            this.RemoveCurse();
            // The loop runs only for positive num, so Math.Sign(num) is 1 on every successful
            // step.
            for (int i = 0; i < num; i++)
            {
                if(Rand.Dice(this._data[ItemStatus.ArmourClassBonus])<4)
                {
                    this._data[ItemStatus.ArmourClassBonus] += Math.Sign(num);
                }
            }

            // Enchanting dragon scale replaces it with a new DragonArmour. The BUC state, AC bonus
            // and identification are copied over the new item's own random values.
            if(this.BaseItemName == "dragon scale")
            {
                Item item = Item.Create(ArmourName.DragonArmour);
                item._data[ItemStatus.BUCState] = this.Data(ItemStatus.BUCState);
                item._data[ItemStatus.ArmourClassBonus] = this.Data(ItemStatus.ArmourClassBonus);
                item._data[ItemStatus.Identified] = this.Data(ItemStatus.Identified);

                // The loop breaks right after swapping the list entries, so the modified inventory
                // is never enumerated again.
                foreach(Item inventory in user.Inventory)
                {
                    if(inventory == this)
                    {
                        user.Inventory.Remove(this);
                        user.Inventory.Add(item);
                        break;
                    }
                }
                // If the scale was worn, the new armour takes its slot and equipment totals are
                // recalculated. Otherwise it only replaces the inventory entry found above.
                Slot slot = Slot.None;
                foreach(KeyValuePair<Slot,Item> pair in user.ItemSlot)
                {
                    if(pair.Value == this)
                    {
                        slot = pair.Key;
                    }
                }
                if(slot != Slot.None)
                {
                    user.ItemSlot[slot] = item;
                    user.CalcurateEquipments();
                }
                item.SetName();
            }
            // Renames the original object, which is what the caller still holds when no dragon
            // swap happened.
            this.SetName();

        }

        /// <summary>
        /// Weapon only. It makes hit and dam attempts, each raising its bonus by 1 when Dice rolled
        /// with the current bonus comes out below 4. Unlike EnchantArmour, the curse is lifted and
        /// a message shown only if at least one attempt succeeded.
        /// </summary>
        public void EnchantWeapon(int hit,int dam)
        {
            bool Enchanted = false;
            if (this.Itemtype != ItemType.Weapon)
            {
                return;
            }
            for (int i = 0; i < hit; i++)
            {
                if(Rand.Dice(this._data[ItemStatus.HitBonus])<4)
                {
                    this._data[ItemStatus.HitBonus] += Math.Sign(hit);
                    Enchanted = true;
                }
            }
            for (int i = 0; i < dam; i++)
            {
                if(Rand.Dice(this._data[ItemStatus.DamageBonus])<4)
                {
                    this._data[ItemStatus.DamageBonus] += Math.Sign(dam);
                    Enchanted = true;
                }
            }
            if(Enchanted){
                this.RemoveCurse();
                Game.SendMessage(this.ShowName + " glows brightly!", false);
            }
            this.SetName();

        }
        #endregion

        #region Identify

        /// <summary>
        /// Overwrites the identification value with the full Identified state instead of adding a
        /// bit.
        /// </summary>
        public void Identify()
        {
            this._data[ItemStatus.Identified] = (int)IdentState.Identified;
            this.SetName();
        }

        /// <summary>
        /// BUC_Known, Ego_Known, Value_Known and Identified each test that all bits of their state
        /// are present in the stored value. Which of them a full Identify also satisfies depends on
        /// the IdentState values.
        /// </summary>
        public bool BUC_Known
        {
            get
            {
                return ((this._data[ItemStatus.Identified]&(int)IdentState.BUC_Known)==(int)IdentState.BUC_Known);
            }
        }

        public bool Ego_Known
        {
            get
            {
                return ((this._data[ItemStatus.Identified]&(int)IdentState.Ego_Known)==(int)IdentState.Ego_Known);
            }
        }

        public bool Value_Known
        {
            get
            {
                return ((this._data[ItemStatus.Identified]&(int)IdentState.Value_Known)==(int)IdentState.Value_Known);
            }
        }

        public bool Identified
        {
            get
            {
                return ((this._data[ItemStatus.Identified]&(int)IdentState.Identified)==(int)IdentState.Identified);
            }
        }

        /// <summary>
        /// Ident_BUC, Ident_Ego and Ident_Value each OR their bit into the stored value, keeping
        /// bits already learned, and then rename so the new knowledge shows.
        /// </summary>
        public void Ident_BUC()
        {
            this._data[ItemStatus.Identified] = this._data[ItemStatus.Identified]|(int)IdentState.BUC_Known;
            this.SetName();
        }
        public void Ident_Ego()
        {
            this._data[ItemStatus.Identified] = this._data[ItemStatus.Identified]|(int)IdentState.Ego_Known;
            this.SetName();
        }
        public void Ident_Value()
        {
            this._data[ItemStatus.Identified] = this._data[ItemStatus.Identified]|(int)IdentState.Value_Known;
            this.SetName();
        }

        #endregion
        #region Name

        /// <summary>
        /// Rebuilds Name from known BUC state, ego, base name and stats, then ShowName as Name with
        /// the stack count in front. Because Get merges by Name, any change here also changes which
        /// items stack.
        /// </summary>
        public void SetName()
        {
            this.Name = String.Empty;
            // Gold never shows a BUC prefix. For other items the prefix reads, for example,
            // "Cursed ".
            if(this.BUC_Known && this.Itemtype != ItemType.Gold){
                this.Name += BUC + " ";
            }
            if(this.Ego_Known){
                this.Name += this.ItemEgo;
            }
            this.Name += this.BaseItemName;
            // A fully identified item lists every stat. Signed values use the "+0;-0;+0" format,
            // so 2 prints "+2", -1 prints "-1" and 0 prints "+0".
            if(this.Identified)
            {
                if(this._data[ItemStatus.DiceNum] != 0 || this._data[ItemStatus.DiceSide] != 0){
                    this.Name += " (" + this._data[ItemStatus.DiceNum] + "d" + this._data[ItemStatus.DiceSide] + ")";
                }
                if(this._data[ItemStatus.StrBonus] != 0 || this.BaseItemName == "ring of strength"){
                    // Strength and dexterity rings always show their bonus, even when it is 0, and
                    // other items show it only when it is nonzero.
                    this.Name += " (" + this._data[ItemStatus.StrBonus].ToString("+0;-0;+0") + "Str)";
                }
                if(this._data[ItemStatus.DexBonus] != 0 || this.BaseItemName == "ring of dexterity"){
                    this.Name += " (" + this._data[ItemStatus.DexBonus].ToString("+0;-0;+0") + "Dex)";
                }
                // Weapons always show hit and damage bonuses. For example, HitBonus 2 and
                // DamageBonus -1 give " (+2,-1)".
                if(this._data[ItemStatus.HitBonus]!=0 || this._data[ItemStatus.DamageBonus]!=0 || this.Itemtype == ItemType.Weapon){
                    this.Name += " (" + this._data[ItemStatus.HitBonus].ToString("+0;-0;+0") + ",";
                    this.Name += this._data[ItemStatus.DamageBonus].ToString("+0;-0;+0") + ")";
                }
                // Evasion is shown as the sum of base and bonus. For example, base -2 plus bonus 1
                // prints " (-1EV)".
                if(this._data[ItemStatus.DodgingBase] + this._data[ItemStatus.DodgingBonus] != 0){
                    this.Name += " (" + (this._data[ItemStatus.DodgingBase] + this._data[ItemStatus.DodgingBonus]).ToString("+0;-0;+0") + "EV)";
                }
                // Armour shows base and bonus AC together, as in " [+3,+1]". Other items with only
                // an AC bonus show it as " [+1AC]".
                if(this._data[ItemStatus.ArmourClassBase]!=0 || this.Itemtype == ItemType.Armors){
                    this.Name += " [" + this._data[ItemStatus.ArmourClassBase].ToString("+0;-0;+0") + ",";
                    this.Name += this._data[ItemStatus.ArmourClassBonus].ToString("+0;-0;+0")+"]";
                }else if(this._data[ItemStatus.ArmourClassBonus] != 0) {
                    this.Name += " [" + this._data[ItemStatus.ArmourClassBonus].ToString("+0;-0;+0")+"AC]";
                }
                // Wands show their remaining charges, or "(no charge)" when the charge is 0.
                if(this.Itemtype == ItemType.Wand){
                    if(this._data[ItemStatus.Charge] != 0){
                        this.Name += " (" + this._data[ItemStatus.Charge].ToString("+0;-0;+0")+"charge)";
                    }else{
                        this.Name += " (no charge)";
                    }
                }
            }else if(this.Value_Known)
            {
                // Value-known items show the same figures except the hit/damage pair and the wand
                // charge, and armour shows only its base AC here, leaving its bonus hidden.
                if(this._data[ItemStatus.DiceNum] != 0 || this._data[ItemStatus.DiceSide] != 0){
                    this.Name += " (" + this._data[ItemStatus.DiceNum] + "d" + this._data[ItemStatus.DiceSide] + ")";
                }
                if(this._data[ItemStatus.StrBonus] != 0 || this.BaseItemName == "ring of strength"){
                    this.Name += " (" + this._data[ItemStatus.StrBonus].ToString("+0;-0;+0") + "Str)";
                }
                if(this._data[ItemStatus.DexBonus] != 0 || this.BaseItemName == "ring of dexterity"){
                    this.Name += " (" + this._data[ItemStatus.DexBonus].ToString("+0;-0;+0") + "Dex)";
                }
                if(this._data[ItemStatus.DodgingBase] + this._data[ItemStatus.DodgingBonus] != 0){
                    this.Name += " (" + (this._data[ItemStatus.DodgingBase] + this._data[ItemStatus.DodgingBonus]).ToString("+0;-0;+0") + "EV)";
                }
                if(this._data[ItemStatus.ArmourClassBase]!=0 || this.Itemtype == ItemType.Armors){
                    this.Name += " [" + this._data[ItemStatus.ArmourClassBase].ToString("+0;-0;+0") +"]";
                }else if(this._data[ItemStatus.ArmourClassBonus] != 0) {
                    this.Name += " [" + this._data[ItemStatus.ArmourClassBonus].ToString("+0;-0;+0")+"AC]";
                }                  
            }
            // The count is prefixed only for stacks of 2 or more, so 5 arrows read "5 arrows…"
            // while a single arrow, a non-stackable item (stack -1) or an empty stack (0) shows no
            // number.
            this.ShowName = this.Name;
            if(this._data[ItemStatus.Stacks]>1){
                this.ShowName = this._data[ItemStatus.Stacks].ToString() + " " + this.ShowName;
            }
        }
        #endregion

        #region Element

        /// <summary>
        /// Elemental damage is handled by the item's material, which receives this item, the
        /// character involved and the attribute.
        /// </summary>
        public void GetElement(Attribute type, Character character)
        {
            this.Property.Material.Damaged(this, character, type);
        }
        #endregion

        #region Create Item

        /// <summary>
        /// Builds a weapon from its entry in Game.ItemData. When random is true, about a fifth of
        /// rolls curse it and lower its stats and some rolls above 80 improve it.
        /// </summary>
        public static Item Create(WeaponName name, bool random)
        {
            Item ret = new Item(new DrawInfo('(', Game.ItemData[name].Color, ConsoleColor.Black, (int)Priority.ItemNormal), new ItemProperty(Game.ItemData[name].Material));
            ret._data[ItemStatus.DiceNum] = Game.ItemData[name].DiceNum;
            ret._data[ItemStatus.DiceSide] = Game.ItemData[name].DiceSide;
            ret._data[ItemStatus.HitBase] = Game.ItemData[name].HitBase;
            ret._data[ItemStatus.HandsInfo] = (int)Game.ItemData[name].Hands;
            // Both hand bits are stored. The Slot property reports this as RightHand.
            ret._data[ItemStatus.EquipType] = (int)(Slot.RightHand | Slot.LeftHand);
            ret._data[ItemStatus.Weight] = Game.ItemData[name].Weight;
            // Ammo and most throwables below overwrite this count with a random stack size,
            // whatever the Stackable flag says.
            if (Game.ItemData[name].Stackable)
            {
                ret._data[ItemStatus.Stacks] = 1;
            }
            if (Game.ItemData[name].Ammo)
            {
                ret._data[ItemStatus.Ammo] = (int)Answer.Yes;
                ret._data[ItemStatus.Stacks] = Rand.Dice(5, 5);
            }
            if (Game.ItemData[name].RangedWeapon)
            {
                ret._data[ItemStatus.Ranged] = (int)Answer.Yes;
            }
            if (Game.ItemData[name].Throwable)
            {
                ret._data[ItemStatus.Throwable] = (int)Answer.Yes;
                // Clubs, daggers and silver daggers keep the count set above, or -1 if they are
                // not stackable, while other throwables get Dice(2, 6).
                if (name != WeaponName.Club && name != WeaponName.Dagger && name != WeaponName.SilverDagger)
                {
                    ret._data[ItemStatus.Stacks] = Rand.Dice(2, 6);
                }
            }
            // A roll below 20 curses the weapon. A roll above 80 gives it a chance to be blessed
            // and to gain points. Other rolls leave it plain.
            if (random)
            {
                int roll = Rand.Dice(100);
                if (roll < 20)
                {
                    ret.Curse();
                    // Each loop keeps running while its roll stays below 20, so the number of
                    // extra points has no fixed limit. The hit adjustments go to HitBase, not to
                    // the HitBonus that SetName shows.
                    while (Rand.Dice(100) < 20)
                    {
                        ret._data[ItemStatus.DamageBonus] -= 1;
                    }
                    while (Rand.Dice(100) < 20)
                    {
                        ret._data[ItemStatus.HitBase] -= 1;
                    }
                }
                else if (roll > 80)
                {
                    if (Rand.Dice(100) > 80)
                    {
                        ret.Bless();
                    }
                    while (Rand.Dice(100) < 20)
                    {
                        ret._data[ItemStatus.DamageBonus] += 1;
                    }
                    while (Rand.Dice(100) < 20)
                    {
                        ret._data[ItemStatus.HitBase] += 1;
                    }
                }
            }
            // Name and type are set last, and SetName then builds the full name from everything
            // above.
            ret.BaseItemName = Game.ItemData[name].Name;
            ret.Itemtype = ItemType.Weapon;
            ret.SetName();
            return ret;
        }

        public static Item Create(WeaponName name) {
            return Create(name, true);
        }

        /// <summary>
        /// Used for ammo bundles. The item goes to the quiver slot and its stack is set to exactly
        /// num, overriding any random count from the base overload.
        /// </summary>
        public static Item Create(WeaponName name, int num, bool random)
        {
            Item ret = Create(name,random);
            ret._data[ItemStatus.EquipType] = (int)Slot.Quiver;
            ret._data[ItemStatus.Stacks] = num;
            return ret;
        }

        public static Item Create(WeaponName name, int num)
        {
            return Create(name, num, true);
        }

        /// <summary>
        /// Builds armour from its ItemData entry, with the same curse and bless rolls as weapons
        /// but acting on the AC bonus.
        /// </summary>
        public static Item Create(ArmourName name, bool random)
        {
            Item ret = new Item(new DrawInfo('[', Game.ItemData[name].Color, ConsoleColor.Black, (int)Priority.ItemNormal), new ItemProperty(Game.ItemData[name].Material));
            // Shields add their Shield value to both AC and evasion, while body armour's EVpena
            // lowers evasion. With BaseAC 3, Shield 0 and EVpena 2, the stats are AC 3 and EV -2.
            ret._data[ItemStatus.ArmourClassBase] = Game.ItemData[name].BaseAC + Game.ItemData[name].Shield;
            ret._data[ItemStatus.DodgingBase] = -Game.ItemData[name].EVpena + Game.ItemData[name].Shield;
            ret._data[ItemStatus.EquipType] = (int)Game.ItemData[name].Slot;
            if (random)
            {
                int roll = Rand.Dice(100);
                if (roll < 20)
                {
                    ret.Curse();
                    while (Rand.Dice(100) < 20)
                    {
                        ret._data[ItemStatus.ArmourClassBonus] -= 1;
                    }
                }
                else if (roll > 80)
                {
                    if (Rand.Dice(100) > 80)
                    {
                        ret.Bless();
                    }
                    while (Rand.Dice(100) < 20)
                    {
                        ret._data[ItemStatus.ArmourClassBonus] += 1;
                    }
                }
            }
            ret.BaseItemName = Game.ItemData[name].Name;
            ret.Itemtype = ItemType.Armors;
            // Dragon scale and dragon scale mail get BaseItem raised and one level of protection
            // against each of five elements. This is applied after the random rolls, which do not
            // affect it.
            if(ret.BaseItemName == "dragon scale"){
                ret._data[ItemStatus.BaseItem] += 1;
                ret._data[ItemStatus.ProtectElec] += 1;
                ret._data[ItemStatus.ProtectFire] += 1;
                ret._data[ItemStatus.ProtectAcid] += 1;
                ret._data[ItemStatus.ProtectCold] += 1;
                ret._data[ItemStatus.ProtectPoison] += 1;
            }
            if(ret.BaseItemName == "dragon scale mail"){
                ret._data[ItemStatus.BaseItem] += 1;
                ret._data[ItemStatus.ProtectElec] += 1;
                ret._data[ItemStatus.ProtectFire] += 1;
                ret._data[ItemStatus.ProtectAcid] += 1;
                ret._data[ItemStatus.ProtectCold] += 1;
                ret._data[ItemStatus.ProtectPoison] += 1;
            }

            ret.SetName();
            return ret;
        }

        public static Item Create(ArmourName name)
        {
            return Create(name, true);
        }

        /// <summary>
        /// Food is stackable and its activation eats one item. When user.Eat returns true,
        /// ChangeStack takes one from the stack and removes the food from the inventory once it
        /// reaches 0.
        /// </summary>
        public static Item Create(FoodName name)
        {
            Item ret = new Item(new DrawInfo('%', Game.ItemData[name].Color, ConsoleColor.Black, (int)Priority.ItemNormal), new ItemProperty(Game.ItemData[name].Material, (user, item) =>
            {
                if (user.Eat(item))
                    item.ChangeStack(-1, user);
                return true;
            }));
            ret._data[ItemStatus.Weight] = Game.ItemData[name].Weight;
            ret._data[ItemStatus.EquipType] = (int)Slot.None;
            ret._data[ItemStatus.Stacks] = 1;
            ret._data[ItemStatus.UseTurn] = Game.ItemData[name].TakeTurn;
            ret._data[ItemStatus.Calorie] = Game.ItemData[name].Calorie;
            // Foods whose maximum count is above 1 start with Dice(2, max / 2). A maximum of 6
            // gives Dice(2, 3), and a maximum of 1 keeps the single item.
            int max = Game.ItemData[name].MaxNum;
            if(max > 1)
            {
                ret._data[ItemStatus.Stacks] = Rand.Dice(2, max / 2);
            }
            ret.Itemtype = ItemType.Food;
            ret.BaseItemName = Game.ItemData[name].Name;
            ret.SetName();
            return ret;
        }

        /// <summary>
        /// Potions and scrolls share the same plain setup: a white glyph, a fixed material, the
        /// activation from ItemData and a stack of 1.
        /// </summary>
        public static Item Create(PotionName name)
        {
            Item ret = new Item(new DrawInfo('!', ConsoleColor.White, ConsoleColor.Black, (int)Priority.ItemNormal), new ItemProperty(Material.Water, Game.ItemData[name].Activate));
            ret._data[ItemStatus.EquipType] = (int)Slot.None;
            ret._data[ItemStatus.Stacks] = 1;
            ret._data[ItemStatus.Weight] = Game.ItemData[name].Weight;
            ret.Itemtype = ItemType.Potion;
            ret.BaseItemName = Game.ItemData[name].Name;
            ret.SetName();
            return ret;
        }

        public static Item Create(ScrollName name)
        {
            Item ret = new Item(new DrawInfo('?', ConsoleColor.White, ConsoleColor.Black, (int)Priority.ItemNormal), new ItemProperty(Material.Paper, Game.ItemData[name].Activate));
            ret._data[ItemStatus.EquipType] = (int)Slot.None;
            ret._data[ItemStatus.Stacks] = 1;
            ret._data[ItemStatus.Weight] = Game.ItemData[name].Weight;
            ret.Itemtype = ItemType.Scroll;
            ret.BaseItemName = Game.ItemData[name].Name;
            ret.SetName();
            return ret;
        }

        /// <summary>
        /// Builds a ring. Listed stats are first marked with 1, then replaced by random values, and
        /// any negative value curses the ring. Rings stay non-stackable with a stack of -1.
        /// </summary>
        public static Item Create(RingName name)
        {
            Item ret = new Item(new DrawInfo('=', Game.ItemData[name].Color, ConsoleColor.Black, (int)Priority.ItemNormal), new ItemProperty(Game.ItemData[name].Material));
            // A ring type flagged cursed is cursed unless its Dice(100) roll is 95 or higher.
            if (Game.ItemData[name].Cursed && Rand.Dice(100) < 95)
            {
                ret.Curse();
            }
            // Every status in the type's FlagList is set to 1. This 1 marks the stats that the
            // checks below turn into random values.
            foreach (ItemStatus status in Enum.GetValues(typeof(ItemStatus)))
            {
                if (Game.ItemData[name].FlagList.Contains(status))
                {
                    ret._data[status] = 1;
                }
            }
            // Marked bonuses become Dice(17) - 9, or Dice(13) - 7 for Str, Dex and Con. Curse only
            // moves uncursed to cursed, so several negative stats still leave the ring cursed
            // exactly once.
            if(ret._data[ItemStatus.DamageBonus]==1){
                ret._data[ItemStatus.DamageBonus] = Rand.Dice(17)-9;
            }
            if(ret._data[ItemStatus.HitBonus]==1){
                ret._data[ItemStatus.HitBonus] = Rand.Dice(17)-9;
            }
            if(ret._data[ItemStatus.HitBonus]<0 && ret._data[ItemStatus.DamageBonus]<0){
                ret.Curse();
            }
            if(ret._data[ItemStatus.ArmourClassBonus]==1){
                ret._data[ItemStatus.ArmourClassBonus] = Rand.Dice(17)-9;
            }
            if(ret._data[ItemStatus.ArmourClassBonus]<0){
                ret.Curse();
            }
            // DamageBonus is checked again. Since the first replacement already ran, this re-rolls
            // only when that roll came out as exactly 1.
            if(ret._data[ItemStatus.DamageBonus]==1){
                ret._data[ItemStatus.DamageBonus] = Rand.Dice(17)-9;
            }
            if(ret._data[ItemStatus.DamageBonus]<0){
                ret.Curse();
            }
            if(ret._data[ItemStatus.StrBonus]==1){
                ret._data[ItemStatus.StrBonus] = Rand.Dice(13)-7;
            }
            if(ret._data[ItemStatus.StrBonus]<0){
                ret.Curse();
            }
            if(ret._data[ItemStatus.DexBonus]==1){
                ret._data[ItemStatus.DexBonus] = Rand.Dice(13)-7;
            }
            if(ret._data[ItemStatus.DexBonus]<0){
                ret.Curse();
            }
            if(ret._data[ItemStatus.ConBonus]==1){
                ret._data[ItemStatus.ConBonus] = Rand.Dice(13)-7;
            }
            if(ret._data[ItemStatus.ConBonus]<0){
                ret.Curse();
            }
            // The Calorie value is set only after every curse decision above, so the final BUC
            // state picks it: 3 for a cursed ring, -2 otherwise.
            if(ret._data[ItemStatus.Calorie]!=0){
                if(ret.Cursed){
                    ret._data[ItemStatus.Calorie] = 3;
                }else{
                    ret._data[ItemStatus.Calorie] = -2;
                }
            }
            ret._data[ItemStatus.Weight] = Game.ItemData[name].Weight;
            // Both ring bits are stored, and Equip picks whichever ring slot is free.
            ret._data[ItemStatus.EquipType] = (int)(Slot.RightRing | Slot.LeftRing);
            ret.BaseItemName = Game.ItemData[name].Name;
            ret.Itemtype = ItemType.Rings;
            ret.SetName();
            return ret;
        }

        /// <summary>
        /// Amulets go in the Amulet slot. A Calorie flag in FlagList becomes -100 instead of the
        /// marker 1, and other listed flags stay at 1.
        /// </summary>
        public static Item Create(AmuletName name)
        {
            Item ret = new Item(new DrawInfo('"', Game.ItemData[name].Color, ConsoleColor.Black, (int)Priority.ItemNormal), new ItemProperty(Game.ItemData[name].Material));
            foreach (ItemStatus status in Enum.GetValues(typeof(ItemStatus)))
            {
                if (Game.ItemData[name].FlagList.Contains(status))
                {
                    ret._data[status] = 1;
                }
            }
            if(ret._data[ItemStatus.Calorie]==1){
                ret._data[ItemStatus.Calorie] = -100;
            }
            ret._data[ItemStatus.EquipType] = (int)Slot.Amulet;
            ret._data[ItemStatus.Weight] = Game.ItemData[name].Weight;
            ret.BaseItemName = Game.ItemData[name].Name;
            ret.Itemtype = ItemType.Amulets;
            ret.SetName();
            return ret;
        }

        public static Item Create(WandName name)
        {
            Item ret = new Item(new DrawInfo('/', Game.ItemData[name].Color, ConsoleColor.Black, (int)Priority.ItemNormal), new ItemProperty(Game.ItemData[name].Material, Game.ItemData[name].Activate));
            ret._data[ItemStatus.EquipType] = (int)Slot.None;
            ret.BaseItemName = Game.ItemData[name].Name;
            ret._data[ItemStatus.Weight] = Game.ItemData[name].Weight;
            // The starting charge is the base charge plus a Dice roll on ChargeDice.
            ret._data[ItemStatus.Charge] = Game.ItemData[name].Charge + Rand.Dice(Game.ItemData[name].ChargeDice);
            ret.Itemtype = ItemType.Wand;
            ret.SetName();
            return ret;
        }

        /// <summary>
        /// Gold is a stackable item whose stack and weight both equal the amount, so 40 gold weighs
        /// 40.
        /// </summary>
        public static Item Create(int num)
        {
            Item ret = new Item(new DrawInfo('$', ConsoleColor.Yellow, ConsoleColor.Black, (int)Priority.ItemNormal), new ItemProperty(Material.Gold));
            ret._data[ItemStatus.EquipType] = (int)Slot.None;
            ret._data[ItemStatus.Stacks] = num;
            ret._data[ItemStatus.Weight] = num;
            ret.BaseItemName = "Gold";
            ret.SetName();
            ret.Itemtype = ItemType.Gold;
            return ret;
        }

        /// <summary>
        /// Dispatches to the random picker for each type. None, Others and any unlisted value
        /// produce a weapon.
        /// </summary>
        public static Item Create(ItemType type){
            switch(type){
                case ItemType.Amulets:
                    return CreateAmulet();
                case ItemType.Armors:
                    return CreateArmour();
                case ItemType.Food:
                    return CreateFood();
                case ItemType.Potion:
                    return CreatePotion();
                case ItemType.Rings:
                    return CreateRing();
                case ItemType.Scroll:
                    return CreateScroll();
                case ItemType.Wand:
                    return CreateWand();
                case ItemType.Weapon:
                    return CreateWeapon();
                case ItemType.Gold:
                    return CreateGold();
                case ItemType.None:
                case ItemType.Others:
                default:
                    return CreateWeapon();
            }
        }

        /// <summary>
        /// Always makes the same amulet, whatever the dungeon level.
        /// </summary>
        public static Item CreateAmulet(){
            return Create(AmuletName.AmuletOfYender);
        }

        /// <summary>
        /// Weighted pick with a depth filter. Each armour is skipped when its weight exceeds
        /// Dice((depth + 5) * 10), and the weights of names that are not skipped accumulate into
        /// num. The first name where the Dice(100) roll is below num is made.
        /// </summary>
        public static Item CreateArmour(){
            int diced = Rand.Dice(100);
            int num = 1;
            int level = Game.CurrentDungeon.CurrentLevelNum + 5;
            // The passes repeat while num keeps growing, up to 1000 times. For example, with a
            // roll of 12 and unskipped weights 3 then 10, num goes 4 and then 14, and the second
            // name is chosen.
            for(int count=0;count < 1000;count ++){
                foreach(ArmourName name in Enum.GetValues(typeof(ArmourName))){
                    if(ItemRarelity(name) > Rand.Dice(level*10)){continue;}
                    num += ItemRarelity(name);
                    if(diced < num){
                        return Create(name);
                    }
                }
            }
            // Reached only if all 1000 passes end without a pick.
            return Create(ArmourName.PlateMail);
        }

        /// <summary>
        /// A single pass through the cumulative weights. The food weights total 90, so num ends at
        /// 91, and a roll of 91 or more falls through to meat ration.
        /// </summary>
        public static Item CreateFood(){
            int diced = Rand.Dice(100);
            int num = 1;
            foreach(FoodName name in Enum.GetValues(typeof(FoodName))){
                num += ItemRarelity(name);
                if(diced < num){
                    return Create(name);
                }
            }
            return Create(FoodName.MeatRation);
        }

        /// <summary>
        /// The potion weights total 65, so num ends at 66, and rolls of 66 or more fall through to
        /// cure wounds.
        /// </summary>
        public static Item CreatePotion(){
            int diced = Rand.Dice(100);
            int num = 1;
            foreach(PotionName name in Enum.GetValues(typeof(PotionName))){
                num += ItemRarelity(name);
                if(diced < num){
                    return Create(name);
                }
            }
            return Create(PotionName.PotionOfCureWounds);
        }

        /// <summary>
        /// The ring weights total 100, so num ends at 101, and only a roll of 101 or more falls
        /// through.
        /// </summary>
        public static Item CreateRing(){
            int diced = Rand.Dice(100);
            int num = 1;
            foreach(RingName name in Enum.GetValues(typeof(RingName))){
                num += ItemRarelity(name);
                if(diced < num){
                    return Create(name);
                }
            }
            return Create(RingName.RingOfFireResistance);
        }

        /// <summary>
        /// The scroll weights total 85, so num ends at 86, and rolls of 86 or more give remove
        /// curse.
        /// </summary>
        public static Item CreateScroll(){
            int diced = Rand.Dice(100);
            int num = 1;
            foreach(ScrollName name in Enum.GetValues(typeof(ScrollName))){
                num += ItemRarelity(name);
                if(diced < num){
                    return Create(name);
                }
            }
            return Create(ScrollName.ScrollOfRemoveCurse);
        }

        /// <summary>
        /// The wand weights total 100, so num ends at 101, and only a roll of 101 or more reaches
        /// magic missile.
        /// </summary>
        public static Item CreateWand(){
            int diced = Rand.Dice(100);
            int num = 1;
            foreach(WandName name in Enum.GetValues(typeof(WandName))){
                num += ItemRarelity(name);
                if(diced < num){
                    return Create(name);
                }
            }
            return Create(WandName.WandOfMagicMissile);
        }

        /// <summary>
        /// The roll range grows with depth: Dice(500 + level * 20), so level 10 rolls Dice(700).
        /// Names are then filtered and accumulated exactly as in CreateArmour.
        /// </summary>
        public static Item CreateWeapon(){
            int diced = Rand.Dice(500 + Game.CurrentDungeon.CurrentLevelNum * 20);
            int num = 1;
            // The roll is capped at 1000, which caps the effect of depth from level 25 onward.
            diced = Math.Min(diced, 1000);
            int level = Game.CurrentDungeon.CurrentLevelNum + 5;

            for(int count=0;count < 1000;count ++){
                foreach(WeaponName name in Enum.GetValues(typeof(WeaponName))){
                    if(ItemRarelity(name) > Rand.Dice(level*10)){continue;}
                    num += ItemRarelity(name);
                    if(diced < num){
                        return Create(name);
                    }
                }
            }
            return Create(WeaponName.Dagger);
        }

        /// <summary>
        /// The amount grows with the level's Depth: Dice(10, depth) plus Dice(depth + 20).
        /// </summary>
        public static Item CreateGold()
        {
            int level = Game.CurrentDungeon.CurrentLevel.Depth;
            return Create(Rand.Dice(10, level) + Rand.Dice(level + 20));
        }

        /// <summary>
        /// Picks an item type from the ItemRarelity(ItemType) weights, which total 100, then builds
        /// a random item of that type.
        /// </summary>
        public static Item CreateRandomItem(){
        int diced = Rand.Dice(100);
            int num = 1;
            foreach(ItemType type in Enum.GetValues(typeof(ItemType))){
                num += ItemRarelity(type);
                if(diced < num){
                    return Create(type);
                }
            }
            return Create(ItemType.Gold);
        }

        /// <summary>
        /// Type weights for CreateRandomItem. Amulets weigh 0, so they add nothing to num and are
        /// picked only if Amulets come first in the enum and the roll is below 1.
        /// </summary>
        public static int ItemRarelity(ItemType type){
            switch(type){
                case ItemType.Amulets:
                    return 0;
                case ItemType.Armors:
                    return 8;
                case ItemType.Food:
                    return 10;
                case ItemType.Gold:
                    return 5;
                case ItemType.Potion:
                    return 25;
                case ItemType.Rings:
                    return 5;
                case ItemType.Scroll:
                    return 27;
                case ItemType.Wand:
                    return 5;
                case ItemType.Weapon:
                    return 15;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Weapon weights. A weight of 0 adds nothing to num, so such a weapon is picked only if it
        /// is the first name reached and the roll is below 1. CreateWeapon also skips high weights
        /// when the depth-based roll is low.
        /// </summary>
        public static int ItemRarelity(WeaponName name){
            switch(name){
                case WeaponName.Dagger:
                    return 55;

                case WeaponName.Mace:
                    return 50;
                case WeaponName.Sling:
                    return 50;
                case WeaponName.Stone:
                    return 50;
                case WeaponName.ShortSword:
                    return 50;
                case WeaponName.LongSword:
                    return 50;
                case WeaponName.Dart:
                    return 50;
                case WeaponName.BroadSword:
                    return 50;
                case WeaponName.Arrow:
                    return 50;
                case WeaponName.HandAxe:
                    return 50;

                case WeaponName.Spear:
                    return 40;

                case WeaponName.Club:
                    return 30;
                case WeaponName.Scimitar:
                    return 30;
                case WeaponName.Knife:
                    return 30;
                case WeaponName.Javelin:
                    return 30;
                case WeaponName.Bolt:
                    return 35;
                case WeaponName.Bow:
                    return 35;
                case WeaponName.CrossBow:
                    return 35;
                    
                case WeaponName.Trident:
                    return 20;
                case WeaponName.Saber:
                    return 30;
                case WeaponName.Flail:
                    return 20;
                case WeaponName.GiantClub:
                    return 20;
                case WeaponName.Glaive:
                    return 20;
                case WeaponName.Mattock:
                    return 20;
                case WeaponName.PickAxe:
                    return 20;
                case WeaponName.Quarterstaff:
                    return 20;

                case WeaponName.WarHammer:
                    return 10;
                case WeaponName.Halberd:
                    return 10;
                case WeaponName.Lance:
                    return 10;
                case WeaponName.MorningStar:
                    return 10;
                case WeaponName.Bardiche:
                    return 10;
                case WeaponName.BattleAxe:
                    return 10;
                case WeaponName.GreatSword:
                    return 10;

                case WeaponName.GoldenAxe:
                    return 0;
                case WeaponName.Katana:
                    return 5;
                case WeaponName.SilverArrow:
                    return 0;
                case WeaponName.SilverAxe:
                    return 0;
                case WeaponName.SilverDagger:
                    return 5;
                case WeaponName.SilverSaber:
                    return 0;
                case WeaponName.UnicornHorn:
                    return 0;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Armour weights. CreateArmour compares each weight with Dice((depth + 5) * 10) before
        /// adding it, and skips any weight larger than that roll.
        /// </summary>
        public static int ItemRarelity(ArmourName name){
            switch(name){
                case ArmourName.BandedMail:
                    return 3;
                case ArmourName.ChainMail:
                    return 3;
                case ArmourName.CrystalPlateMail:
                    return 1;
                case ArmourName.DragonArmour:
                    return 1;
                case ArmourName.LeatherArmour:
                    return 10;
                case ArmourName.PlateMail:
                    return 3;
                case ArmourName.RingMail:
                    return 8;
                case ArmourName.Robe:
                    return 10;
                case ArmourName.ScaleMail:
                    return 10;
                case ArmourName.SplintMail:
                    return 3;
                case ArmourName.TrollLeatherArmour:
                    return 2;

                case ArmourName.Buckler:
                    return 5;
                case ArmourName.Shield:
                    return 5;

                case ArmourName.Cloak:
                    return 6;
                case ArmourName.Gloves:
                    return 6;
                case ArmourName.Boots:
                    return 6;
                case ArmourName.Cap:
                    return 6;
                case ArmourName.Helmet:
                    return 6;
                case ArmourName.WizardHat:
                    return 6;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Ring weights, totalling 100 across the fifteen listed rings.
        /// </summary>
        public static int ItemRarelity(RingName name){
            switch(name){
                case RingName.RingOfStrength:
                    return 5;
                case RingName.RingOfDexterity:
                    return 5;
                case RingName.RingOfColdResistance:
                    return 5;
                case RingName.RingOfFireResistance:
                    return 5;
                case RingName.RingOfPoisonResistance:
                    return 5;
                case RingName.RingOfEvasion:
                    return 10;
                case RingName.RingOfProtection:
                    return 10;
                case RingName.RingOfConstitution:
                    return 10;
                case RingName.RingOfHunger:
                    return 5;
                case RingName.RingOfLevitation:
                    return 2;
                case RingName.RingOfTeleport:
                    return 8;
                case RingName.RingOfRegeneration:
                    return 10;
                case RingName.RingOfSeeInvisible:
                    return 10;
                case RingName.RingOfSlaying:
                    return 5;
                case RingName.RingOfSustainAbility:
                    return 5;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Wand weights, totalling 100, with magic missile the most common at 25.
        /// </summary>
        public static int ItemRarelity(WandName name){
            switch(name){
                case WandName.WandOfCold:
                    return 10;
                case WandName.WandOfFire:
                    return 10;
                case WandName.WandOfHealing:
                    return 20;
                case WandName.WandOfInvisible:
                    return 10;
                case WandName.WandOfMagicMissile:
                    return 25;
                case WandName.WandOfHaste:
                    return 10;
                case WandName.WandOfTeleport:
                    return 15;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Potion weights, totalling 65, with healing the most common at 13.
        /// </summary>
        public static int ItemRarelity(PotionName name){
            switch(name){
                case PotionName.PotionOfCureWounds:
                    return 5;
                case PotionName.PotionOfGainLevel:
                    return 2;
                case PotionName.PotionOfGainStrength:
                    return 5;

                case PotionName.PotionOfGainIntelligence:
                    return 1;
                case PotionName.PotionOfGainWisdom:
                    return 1;
                case PotionName.PotionOfGainDexterity:
                    return 5;
                case PotionName.PotionOfGainConstitution:
                    return 5;
                case PotionName.PotionOfGainCharisma:
                    return 1;

                case PotionName.PotionOfHaste:
                    return 5;
                case PotionName.PotionOfHealing:
                    return 13;
                case PotionName.PotionOfLevitation:
                    return 5;
                case PotionName.PotionOfMonsterDetection:
                    return 6;
                case PotionName.PotionOfRestoreAbility:
                    return 8;
                case PotionName.PotionOfSeeInvisible:
                    return 3;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Scroll weights, totalling 85. Genocide and light weigh 0 and are effectively never
        /// picked.
        /// </summary>
        public static int ItemRarelity(ScrollName name){
            switch(name){
                case ScrollName.ScrollOfFoodDetection:
                    return 2;
                case ScrollName.ScrollOfEnchantArmour:
                    return 8;
                case ScrollName.ScrollOfEnchantWeapon:
                    return 10;
                case ScrollName.ScrollOfGenocide:
                    return 0;
                case ScrollName.ScrollOfSleepMonster:
                    return 3;
                case ScrollName.ScrollOfIdentify:
                    return 27;
                case ScrollName.ScrollOfLight:
                    return 0;
                case ScrollName.ScrollOfMagicMapping:
                    return 5;
                case ScrollName.ScrollOfNothing:
                    return 1;
                case ScrollName.ScrollOfPanicMonster:
                    return 8;
                case ScrollName.ScrollOfProtectArmor:
                    return 2;
                case ScrollName.ScrollOfRemoveCurse:
                    return 8;
                case ScrollName.ScrollOfCauseFear:
                    return 4;
                case ScrollName.ScrollOfTeleportation:
                    return 7;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Food weights, totalling 90. Bread and meat rations are the most common at 12 each.
        /// </summary>
        public static int ItemRarelity(FoodName name){
            switch(name){
                case FoodName.Apple:
                    return 3;
                case FoodName.Apricot:
                    return 3;
                case FoodName.Banana:
                    return 3;
                case FoodName.BreadRation:
                    return 12;
                case FoodName.Cheese:
                    return 3;
                case FoodName.Choko:
                    return 3;
                case FoodName.Grape:
                    return 3;
                case FoodName.Honeycomb:
                    return 10;
                case FoodName.Lemon:
                    return 3;
                case FoodName.Lychee:
                    return 3;
                case FoodName.MeatRation:
                    return 12;
                case FoodName.Orange:
                    return 3;
                case FoodName.Pear:
                    return 3;
                case FoodName.Pizza:
                    return 3;
                case FoodName.Rambutan:
                    return 3;
                case FoodName.RoyalJelly:
                    return 2;
                case FoodName.Sausage:
                    return 3;
                case FoodName.SlimeMold:
                    return 6;
                case FoodName.Snozzcumber:
                    return 3;
                case FoodName.Starwberry:
                    return 3;
                case FoodName.Sultana:
                    return 3;
                default:
                    return 0;
            }
        }
        #endregion
    }
}   
