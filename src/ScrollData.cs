/*
 * Builds the table of readable scrolls, mapping each ScrollName to a ScrollData whose Activate
 * delegate carries out the scroll's effect on the current level, the player's equipment or the
 * reader. An effect returns false only when the player backs out of a selection menu. The getter
 * then wraps every effect in a second delegate that, on true, removes one scroll from the stack,
 * announces it and flushes the message line. Effects work through Game's static state: the current
 * dungeon level, the player's slots and inventory, keyboard input and the message queue. The table
 * is rebuilt on every read of List, so no entry or delegate is shared between reads.
 */
using System;
using System.Collections.Generic;

namespace MonoRogue
{
    /// <summary>
    /// 巻物のデータを保持するクラス
    /// </summary>
    public class ScrollData
    {
        /// <summary>
        /// Private, so entries come only from the List getter. Every scroll starts with an empty
        /// name and a Weight of 5, and the object initializers in List overwrite Name and Rare but
        /// never Weight.
        /// </summary>
        private ScrollData()
        {
            this.Name = string.Empty;
            this.Weight = 5;
        }

        /// <summary>
        /// Set by every entry in List; in this table the values run from 0 (genocide, light) up to
        /// 27 (identify).
        /// </summary>
        public int Rare { get; private set; }
        public string Name { get; private set; }
        public int Weight { get; private set; }

        /// <summary>
        /// Effect run when a scroll is read. After List returns, this holds the consuming wrapper,
        /// not the raw effect. A true result therefore means the scroll was also used up, and a
        /// false result means the player cancelled and nothing changed.
        /// </summary>
        public ItemActivate Activate;

        /// <summary>
        /// Each get builds a new dictionary with new ScrollData objects and new delegates. Edits to
        /// a returned entry are lost on the next read, and each effect is wrapped exactly once per
        /// build.
        /// </summary>
        public static Dictionary<ScrollName, ScrollData> List
        {
            get
            {
                var list = new Dictionary<ScrollName, ScrollData>();

                list.Add(ScrollName.ScrollOfAggravateMonster,
                    new ScrollData()
                    {
                        Rare = 3,
                        Name = "scroll of aggravate monster",
                        Activate = delegate(Creature user, Item item)
                        {
                            // Walks every tile of the current level, one row list at a time. It
                            // calls SetState with Sleep, zero and true on the top character of
                            // each tile whose type matches the reader's Enemy value.
                            foreach (List<Floor> listfloor in Game.CurrentDungeon.CurrentLevel.FloorList)
                            {
                                foreach (Floor f in listfloor)
                                {
                                    if (f.TopCharacter.Type == user.Enemy)
                                    {
                                        (f.TopCharacter as Creature).SetState(CreatureState.Sleep, 0, true);
                                    }
                                }
                            }
                            return true;
                        }
                    }
                );

                list.Add(ScrollName.ScrollOfCreateMonster,
                    new ScrollData()
                    {
                        Rare = 5,
                        Name = "scroll of create monster",
                        Activate = delegate(Creature user, Item item)
                        {
                            Level level = Game.CurrentDungeon.CurrentLevel;

                            // Tries the eight neighbours in a fixed order: column x = -1 first
                            // with y running -1, 0, 1, then x = 0 and x = 1. The reader's own tile
                            // is skipped, and only the terrain's StepIn decides whether a tile
                            // qualifies.
                            for (int x = -1; x <= 1; x++)
                            {
                                for (int y = -1; y <= 1; y++)
                                {
                                    if (x == 0 && y == 0)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        if (level.Floor(user.X + x, user.Y + y).Terrain.StepIn())
                                        {
                                            // At most one monster is made, on the first qualifying
                                            // neighbour, and the method returns at once. For
                                            // example, if (X-1, Y-1) is a wall and (X-1, Y) is
                                            // floor, the monster appears at (X-1, Y).
                                            Monster.Create(level, level.Floor(user.X + x, user.Y + y));

                                            return true;
                                        }
                                    }
                                }
                            }
                            
                            // When no neighbour can be stepped in, nothing is created, but true is
                            // still returned, so the scroll is consumed.
                            return true;
                        }
                    }
                );

                list.Add(ScrollName.ScrollOfEnchantArmour,
                    new ScrollData()
                    {
                        Rare = 8,
                        Name = "scroll of enchant armour",
                        Activate = delegate(Creature user, Item item)
                        {
                            // 鎧を匠にする
                            List<Item> items = new List<Item>();

                            // Only items in the player's equipment slots are offered, and empty
                            // slots are skipped. The list order fixes the letters shown, so the
                            // first armour found is 'a'.
                            foreach (var pair in Game.Player.ItemSlot)
                            {
                                if (pair.Value == null)
                                {
                                    continue;
                                }

                                if (pair.Value.Itemtype == ItemType.Armors)
                                {
                                    items.Add(pair.Value);
                                }
                            }

                            Game.Player.ShowItemList(items, "Select a Armor to Enchant");

                            ConsoleKeyInfo inputChar = Game.InputChar();
                            // Turns the key into a zero-based index: 'a' gives 0, 'c' gives 2, and
                            // a key below 'a' gives a negative number.
                            int itemNum = Utility.ConsoleInputToChar(inputChar) - 'a';

                            // Any key outside the list cancels, and so does any key when no armour
                            // is worn. Returning false keeps the scroll, because the wrapper
                            // consumes only on true. With two armours listed, 'c' gives 2, which
                            // equals Count, so it cancels.
                            if ((itemNum < 0) || (items.Count <= itemNum))
                            {
                                // The normal screen is redrawn over the item menu on both the
                                // cancel path and the success path.
                                Game.NormalDraw();
                                return false;
                            }

                            // Raises the chosen armour by one step and passes the reader along.
                            items[itemNum].EnchantArmour(user, 1);

                            Game.NormalDraw();
                            return true;
                        }
                    }
                );

                list.Add(ScrollName.ScrollOfEnchantWeapon,
                    new ScrollData()
                    {
                        Rare = 10,
                        Name = "scroll of enchant weapon", 
                        Activate = delegate(Creature user, Item item)
                        {
                            // 武器を匠にする
                            List<Item> items = new List<Item>();

                            // Same selection flow, letter mapping and cancel rule as the armour
                            // scroll, but only weapons in the player's slots are listed.
                            foreach (var pair in Game.Player.ItemSlot)
                            {
                                if (pair.Value == null)
                                {
                                    continue;
                                }

                                if (pair.Value.Itemtype == ItemType.Weapon)
                                {
                                    items.Add(pair.Value);
                                }
                            }

                            Game.Player.ShowItemList(items, "Select a Weapon to Enchant");

                            ConsoleKeyInfo inputChar = Game.InputChar();
                            int itemNum = Utility.ConsoleInputToChar(inputChar) - 'a';

                            if ((itemNum < 0) || (items.Count <= itemNum))
                            {
                                Game.NormalDraw();
                                return false;
                            }

                            // Passes 1 for both arguments of EnchantWeapon.
                            items[itemNum].EnchantWeapon(1, 1);

                            Game.NormalDraw();
                            return true;
                        }
                    }
                );

                list.Add(ScrollName.ScrollOfSleepMonster,
                    new ScrollData()
                    {
                        Rare = 3,
                        Name = "scroll of sleep monster",
                        Activate = delegate(Creature user, Item item)
                        {
                            // スクロールを読んで周囲の敵を眠らせる

                            Level level = Game.CurrentDungeon.CurrentLevel;

                            // Scans the 3x3 block centred on the reader, including the reader's
                            // own tile. Only creatures whose Type equals the reader's Enemy are
                            // put to sleep, with a duration argument of 30.
                            for (int x = -1; x <= 1; x++)
                            {
                                for (int y = -1; y <= 1; y++)
                                {
                                    Floor floor = level.Floor(user.X + x, user.Y + y);

                                    if (floor.HasCreature && floor.Creature.Type == user.Enemy)
                                    {
                                        floor.Creature.SetState(CreatureState.Sleep, 30);
                                    }
                                }
                            }

                            return true;
                        }
                    }
                );

                list.Add(ScrollName.ScrollOfFoodDetection,
                    new ScrollData()
                    {
                        Rare = 2,
                        Name = "scroll of food detection",
                        Activate = delegate(Creature user, Item item)
                        {
                            // Checks every tile of the current level. The inner loop stops at the
                            // first food in the tile's stack, so a tile holding several foods
                            // calls Detect only once, for the first one enumerated.
                            foreach (List<Floor> floorList in Game.CurrentDungeon.CurrentLevel.FloorList)
                            {
                                foreach (Floor floor in floorList)
                                {
                                    foreach (Item stackItem in floor.ItemStack)
                                    {
                                        if (stackItem.Type == CharacterType.Item && stackItem.Itemtype == ItemType.Food)
                                        {
                                            floor.Detect(stackItem);
                                            break;
                                        }
                                    }
                                }
                            }

                            return true;
                        }
                    }
                );

                list.Add(ScrollName.ScrollOfGenocide,
                    new ScrollData()
                    {
                        Rare = 0,
                        Name = "scroll of genocide",
                        Activate = delegate(Creature user, Item item)
                        {
                            // Has no effect of its own; returning true lets the wrapper below use
                            // up the scroll.
                            return true;
                        }
                    }
                );

                list.Add(ScrollName.ScrollOfGoldDetction,
                    new ScrollData()
                    {
                        Rare = 2,
                        Name = "scroll of gold detection",
                        Activate = delegate(Creature user, Item item)
                        {
                            foreach (List<Floor> floorList in Game.CurrentDungeon.CurrentLevel.FloorList)
                            {
                                foreach (Floor floor in floorList)
                                {
                                    foreach (Item stackItem in floor.ItemStack)
                                    {
                                        // Same scan as food detection, but it marks the first gold
                                        // item on each tile.
                                        if (stackItem.Type == CharacterType.Item && stackItem.Itemtype == ItemType.Gold)
                                        {
                                            floor.Detect(stackItem);
                                            break;
                                        }
                                    }
                                }
                            }

                            return true;
                        }
                    }
                );

                list.Add(ScrollName.ScrollOfIdentify,
                    new ScrollData()
                    {
                        Rare = 27,
                        Name = "scroll of identify",
                        Activate = delegate(Creature user, Item item)
                        {
                            // 未識別の装備品と持ち物を識別する
                            List<Item> items = new List<Item>();

                            // Candidates are gathered from the equipped slots first and then from
                            // the pack, skipping empty entries and anything already identified.
                            // Equipped items therefore take the first letters: with two unknown
                            // worn items, those are 'a' and 'b', and the first unknown pack item
                            // is 'c'.
                            foreach (var pair in Game.Player.ItemSlot)
                            {
                                if (pair.Value == null)
                                {
                                    continue;
                                }

                                if (pair.Value.IdentState != IdentState.Identified)
                                {
                                    items.Add(pair.Value);
                                }
                            }

                            foreach (Item i in Game.Player.Inventory)
                            {
                                if (i == null)
                                {
                                    continue;
                                }

                                if (i.IdentState != IdentState.Identified)
                                {
                                    items.Add(i);
                                }
                            }

                            Game.Player.ShowItemList(items, "Select a Item to Identify.");

                            ConsoleKeyInfo inputChar = Game.InputChar();
                            int itemNum = Utility.ConsoleInputToChar(inputChar) - 'a';

                            // An out-of-range key cancels and keeps the scroll, as with the
                            // enchant scrolls.
                            if ((itemNum < 0) || (items.Count <= itemNum))
                            {
                                Game.NormalDraw();
                                return false;
                            }

                            items[itemNum].Identify();
                            // The message is sent after Identify so that it shows the item's name
                            // as identified.
                            Game.SendMessage(items[itemNum].ShowName);

                            Game.NormalDraw();
                            return true;
                        }
                    }
                );

                list.Add(ScrollName.ScrollOfLight,
                    new ScrollData()
                    {
                        Rare = 0,
                        Name = "scroll of light",
                        Activate = delegate(Creature user, Item item)
                        {
                            // Has no effect of its own; returning true lets the wrapper below use
                            // up the scroll.
                            return true;
                        }
                    }
                );

                list.Add(ScrollName.ScrollOfMagicMapping,
                    new ScrollData()
                    {
                        Rare = 5,
                        Name = "scroll of magic mapping",
                        Activate = delegate(Creature user, Item item)
                        {
                            // 壁と扉の地形情報だけを表示する
                            foreach (List<Floor> floorList in Game.CurrentDungeon.CurrentLevel.FloorList)
                            {
                                foreach (Floor floor in floorList)
                                {
                                    // Only the five wall and door terrain types are detected;
                                    // floors, stairs and all other tiles are left as they were.
                                    // Detect is given whatever character is on top of the tile.
                                    if (floor.Terrain.Type == TerrainType.Door_Horizon ||
                                        floor.Terrain.Type == TerrainType.Door_Vertical ||
                                        floor.Terrain.Type == TerrainType.Wall_Horizon ||
                                        floor.Terrain.Type == TerrainType.Wall_Nodir ||
                                        floor.Terrain.Type == TerrainType.Wall_Vertical)
                                    {
                                        floor.Detect(floor.TopCharacter);
                                    }
                                }
                            }

                            return true;
                        }
                    }
                );

                list.Add(ScrollName.ScrollOfNothing,
                    new ScrollData()
                    {
                        Rare = 1,
                        Name = "scroll of nothing",
                        Activate = delegate(Creature user, Item item)
                        {
                            // Has no effect of its own; the wrapper below consumes it and prints
                            // the usual message.
                            return true;
                        }
                    }
                );

                list.Add(ScrollName.ScrollOfPanicMonster,
                    new ScrollData()
                    {
                        Rare = 8,
                        Name = "scroll of panic monster",
                        Activate = delegate(Creature user, Item item)
                        {
                            // スクロールを読んで周囲の敵を混乱させる
                            Level level = Game.CurrentDungeon.CurrentLevel;

                            // Same 3x3 scan as sleep monster, centre tile included, but matching
                            // enemies are confused, with a duration argument of 30.
                            for (int x = -1; x <= 1; x++)
                            {
                                for (int y = -1; y <= 1; y++)
                                {
                                    Floor floor = level.Floor(user.X + x, user.Y + y);

                                    if (floor.HasCreature && floor.Creature.Type == user.Enemy)
                                    {
                                        floor.Creature.SetState(CreatureState.Confuse, 30);
                                    }
                                }
                            }

                            return true;
                        }
                    }
                );

                list.Add(ScrollName.ScrollOfProtectArmor,
                    new ScrollData()
                    {
                        Rare = 2,
                        Name = "scroll of protect armor",
                        Activate = delegate( Creature user, Item item)
                        {
                            // 装備品に『保護』をつける
                            List<Item> items = new List<Item>();

                            // Offers the armour in the player's slots, with the same letter
                            // mapping and cancel rule as the enchant scrolls.
                            foreach (var pair in Game.Player.ItemSlot)
                            {
                                if (pair.Value == null)
                                {
                                    continue;
                                }

                                if (pair.Value.Itemtype == ItemType.Armors)
                                {
                                    items.Add(pair.Value);
                                }
                            }

                            Game.Player.ShowItemList(items, "Select a Armor to Protect");

                            ConsoleKeyInfo inputChar = Game.InputChar();
                            int itemNum = Utility.ConsoleInputToChar(inputChar) - 'a';

                            if ((itemNum < 0) || (items.Count <= itemNum))
                            {
                                Game.NormalDraw();
                                return false;
                            }

                            items[itemNum].ProtectArmor();

                            Game.NormalDraw();
                            return true;
                        }
                    }
                );

                list.Add(ScrollName.ScrollOfRemoveCurse,
                    new ScrollData()
                    {
                        Rare = 8,
                        Name = "scroll of remove curse",
                        Activate = delegate(Creature user, Item item)
                        {
                            bool flag = false;

                            // Unlike the menu scrolls, this walks the reader's own slots. Every
                            // non-empty slot is tried, and an item whose RemoveCurse returns true
                            // has its name rebuilt with SetName.
                            foreach (var i in user.ItemSlot)
                            {
                                if (i.Value == null)
                                {
                                    continue;
                                }

                                if (i.Value.RemoveCurse())
                                {
                                    flag = true;
                                    i.Value.SetName();
                                }
                            }

                            // The message appears only if at least one curse was lifted. True is
                            // returned either way, so the scroll is consumed even when nothing was
                            // cursed.
                            if (flag)
                            {
                                Game.SendMessage(user.Name + " feels like someone is helping.");
                            }

                            return true;
                        }
                    }
                );

                list.Add(ScrollName.ScrollOfCauseFear,
                    new ScrollData()
                    {
                        Rare = 4,
                        Name = "scroll of cause fear",
                        Activate = delegate( Creature user, Item item)
                        {
                            // The message is sent before the scan, so it appears whether or not
                            // any enemy is nearby.
                            Game.SendMessage("You hear maniacal laughter in the distance.");

                            Level level = Game.CurrentDungeon.CurrentLevel;

                            // Same 3x3 scan around the reader, centre tile included; matching
                            // enemies get Fear with a duration argument of 30.
                            for (int x = -1; x <= 1; x++)
                            {
                                for (int y = -1; y <= 1; y++)
                                {
                                    Floor floor = level.Floor(user.X + x, user.Y + y);

                                    if (floor.HasCreature && floor.Creature.Type == user.Enemy)
                                    {
                                        floor.Creature.SetState(CreatureState.Fear, 30);
                                    }
                                }
                            }

                            return true;
                        }
                    }
                );

                // Reading puts the reader itself into the Paralyze state, with the length taken
                // from Rand.Dice(4, 2).
                list.Add(ScrollName.ScrollOfSleep,
                    new ScrollData()
                    {
                        Rare = 5,
                        Name = "scroll of sleep",
                        Activate = delegate(Creature user, Item item)
                        {
                            // 読んだキャラクターを眠らせます
                            user.SetState(CreatureState.Paralyze, Rand.Dice(4, 2));

                            return true;
                        }
                    }
                );

                // Moves the reader through the Teleport spell with power 30, which TeleportSelf
                // uses as a radius. The landing tile is 15 to 30 away when one is found within 100
                // tries, and the scroll is consumed even if none is found.
                list.Add(ScrollName.ScrollOfTeleportation,
                    new ScrollData()
                    {
                        Rare = 7,
                        Name = "scroll of teleportation",
                        Activate = delegate(Creature user, Item item)
                        {
                            // 巻物を読んで使ったキャラを周囲30マスのどこかに瞬間移動させる
                            Spell.List[SpellList.Teleport].Function(user, user, 30);
                            return true;
                        }
                    }
                );

                // 使った巻物を消費する処理
                foreach (var pair in list)
                {
                    // Copies the raw effect into a local declared inside the loop, so each wrapper
                    // calls its own scroll's effect. Calling pair.Value.Activate from inside the
                    // wrapper would call the wrapper itself and recurse.
                    ItemActivate read = pair.Value.Activate;
                    // This replaces a field on the value object without adding or removing
                    // dictionary entries, so the foreach keeps enumerating without error.
                    pair.Value.Activate = delegate(Creature user, Item item)
                    {
                        // A false result means the player cancelled a menu; in that case the
                        // scroll is not consumed and no message is sent.
                        if (!read(user, item))
                        {
                            return false;
                        }
                        // Removes one scroll from the stack before the message is built; ShowName
                        // is read after this call.
                        item.ChangeStack(-1, user);
                        Game.SendMessage(item.ShowName + " disappears in a puff of smoke!");
                        
                        // Flushes the queued messages through the player-facing routine when the
                        // player read the scroll, and through the general routine otherwise.
                        if (user.Type == CharacterType.Player)
                        {
                            Game.ShowPlayerMessage();
                        }
                        else
                        {
                            Game.ShowMessage();
                        }
                        
                        return true;
                    };
                }

                return list;
            }
        }
    }
}
