/*
 * Models one map cell: its terrain plus a stack of characters on it, with the last entry on top.
 * CurrentDraw is the character the renderer shows and is refreshed after most stack or terrain
 * changes, though Detect, Put and ApplyInvisible can point it elsewhere. The flags set by LightOn,
 * LightOFF and Detect decide how ConsoleDraw shows the cell: seen cells in full, checked or
 * detected ones dimmed.
 */
using System;
using System.Collections.Generic;

namespace MonoRogue
{
    public class Floor : NonCreature
    {
        public Floor(int x, int y, Terrain terrain) : base(x, y, terrain.DrawInfo, CharacterType.Floor)
        {
            this.Terrain = terrain;
            Initiallize();
        }
        public Floor(int x, int y) : base(x, y, Terrain.Create(TerrainType.NormalFloor).DrawInfo, CharacterType.Floor)
        {
            this.Terrain = Terrain.Create(TerrainType.NormalFloor);
            Initiallize();
        }

        public List<Character> Stack
        {
            get;
            private set;
        }
        public bool IsSeen
        {
            get;
            private set;
        }
        public bool IsDetected
        {
            get;
            set;
        }
        public bool IsChecked
        {
            get;
            private set;
        }
        public bool IsLighten
        {
            get;
            private set;
        }
        public Character CurrentDraw
        {
            get;
            private set;
        }
        public Terrain Terrain
        {
            get;
            private set;
        }

        public override void DoAction() { }
        /// <summary>
        /// Empties the stack and clears the seen, checked and detected flags, so CurrentDraw
        /// becomes the floor itself; IsLighten keeps its value.
        /// </summary>
        public override void Initiallize()
        {
            Stack = new List<Character>();

            IsSeen = false;
            IsChecked = false;
            IsDetected = false;

            this.CurrentDraw = this.TopCharacter;
            this.ShowName = this.Terrain.ShowName;
        }

        public List<Item> ItemStack
        {
            get
            {
                List<Item> items = new List<Item>();

                foreach (Character item in Stack)
                    if (item.Type == CharacterType.Item)
                        items.Add((Item)item);

                return items;
            }
        }
        /// <summary>
        /// Returns the floor itself when nothing stands on it, so callers always get a character.
        /// </summary>
        public Character TopCharacter
        {
            get
            {
                if (Stack.Count == 0)
                    return this;

                return Stack[Stack.Count - 1];
            }
        }

        public void Add(Creature creature)
        {
            Stack.Add(creature);
            React(creature);

            CurrentDraw = this.TopCharacter;
        }
        /// <summary>
        /// A stackable item whose name matches one already here is merged into that item instead of
        /// being added. Otherwise the item goes on top when the top is the floor or an item, and
        /// just under the top when a creature stands there, leaving CurrentDraw on the creature.
        /// For example, [potion, monster] plus a scroll becomes [potion, scroll, monster].
        /// </summary>
        public override void Add(Item item)
        {
            if (item.Stackable)
            {
                foreach (Item i in ItemStack)
                {
                    if (i.Name == item.Name)
                    {
                        i.ChangeStack(item.Data(ItemStatus.Stacks), this);
                        i.SetName();
                        return;
                    }
                }
            }
            if (this.TopCharacter.Type == CharacterType.Floor || this.TopCharacter.Type == CharacterType.Item)
            {
                Stack.Add(item);
                CurrentDraw = this.TopCharacter;
            }
            else
                Stack.Insert(Stack.Count - 1, item);
        }
        /// <summary>
        /// Unlike Add, puts any character on top and shows it, with no terrain reaction or item
        /// merging.
        /// </summary>
        public void Put(Character character)
        {
            Stack.Add(character);
            CurrentDraw = character;
        }
        /// <summary>
        /// Returns the first creature from the bottom of the stack, or null when there is none.
        /// </summary>
        public Creature Creature
        {
            get
            {
                foreach (Character character in Stack)
                    if (character.Type == CharacterType.Monster || character.Type == CharacterType.Player)
                        return (Creature)character;

                return null;
            }
        }

        /// <summary>
        /// Removing the shown character also clears the lit and detected flags; the new top is then
        /// shown.
        /// </summary>
        public void Remove(Character character)
        {
            if (character == CurrentDraw)
                IsLighten = IsDetected = false;

            Stack.Remove(character);
            CurrentDraw = TopCharacter;
        }

        public bool HasItem
        {
            get
            {
                foreach (Character item in Stack)
                    if (item.Type == CharacterType.Item)
                        return true;

                return false;
            }
        }
        public bool HasCreature
        {
            get
            {
                foreach (Character character in Stack)
                    if (character.Type == CharacterType.Monster || character.Type == CharacterType.Player)
                        return true;

                return false;
            }
        }

        public bool GoDown()
        {
            return Terrain.GoDown();
        }
        public bool GoUp()
        {
            return Terrain.GoUp();
        }

        public void LightOn()
        {
            Terrain.SetLight(ConsoleColor.Black);
            IsChecked = true;
            IsSeen = true;
            IsLighten = true;

            CurrentDraw = this.TopCharacter;
        }
        /// <summary>
        /// Keeps IsChecked, so a cell seen earlier still draws dimmed once out of sight.
        /// </summary>
        public void LightOFF()
        {
            Terrain.SetLight(ConsoleColor.Black);

            IsLighten = false;
            IsSeen = false;
        }
        /// <summary>
        /// Shows the given character here even if it is not in the stack, and marks the cell
        /// detected so ConsoleDraw draws it.
        /// </summary>
        public void Detect(Character c)
        {
            Terrain.SetLight(ConsoleColor.Black);
            IsDetected = true;

            CurrentDraw = c;
        }
        public bool Open()
        {
            bool result = this.Terrain.Open();

            CurrentDraw = this.TopCharacter;

            ShowName = this.Terrain.ShowName;

            return result;
        }
        public bool Close()
        {
            bool result = Terrain.Close();

            CurrentDraw = this.TopCharacter;

            ShowName = this.Terrain.ShowName;

            return result;
        }
        public bool Search(Player player)
        {
            bool result = this.Terrain.Search(player);

            ShowName = this.Terrain.ShowName;

            return result;
        }

        /// <summary>
        /// Lets the terrain respond to an entering creature, then returns false in every case.
        /// </summary>
        public bool React(Creature creature)
        {
            this.Terrain.React(creature);

            ShowName = this.Terrain.ShowName;

            return false;
        }
        /// <summary>
        /// Replaces the terrain and the floor's own draw data together, so an empty floor shows the
        /// new terrain.
        /// </summary>
        public void ChangeTerrain(Terrain terrain)
        {
            this.Terrain = terrain;
            this.DrawInfo = Terrain.DrawInfo;
            CurrentDraw = this.TopCharacter;

            ShowName = terrain.ShowName;
        }
        /// <summary>
        /// Shows the character under the top one: [item, monster] shows the item, and a lone entry
        /// shows the bare floor.
        /// </summary>
        public void ApplyInvisible()
        {
            if (this.Stack.Count < 2)
                CurrentDraw = this;
            else
                CurrentDraw = this.Stack[Stack.Count - 2];
        }
    }
}
