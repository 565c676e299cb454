/*
 * Builds the table of potion kinds, mapping each PotionName to a PotionData that holds a display
 * name, a weight and an Activate delegate applying the potion's effect to the drinking creature.
 * Each effect rolls its amount or duration with Rand.Dice and acts through Creature methods such
 * as SetState, Heal or GainLevel, and many also report through Game.SendMessage. Once every entry
 * is added, one more handler is chained onto each Activate so that drinking also takes one item
 * off the stack. Every read of List rebuilds the whole dictionary, so each caller gets its own
 * PotionData instances.
 */
using System;
using System.Collections.Generic;

namespace MonoRogue
{
    /// <summary>
    /// 薬のデータを保持するクラス
    /// </summary>
    public class PotionData
    {
        /// <summary>
        /// Private so that instances are only created by the List getter; the object initializers
        /// there overwrite Name but keep these defaults otherwise.
        /// </summary>
        private PotionData()
        {
            this.Name = string.Empty;
            // No entry in List sets Weight, so every potion ends up with this weight of 20.
            this.Weight = 20;
        }

        public string Name { get; private set; }
        public int Weight { get; private set; }

        /// <summary>
        /// Public multicast delegate field: List first assigns the effect, then appends a
        /// consumption handler with +=. Invoking it runs the handlers in that order and returns the
        /// last handler's result, so the effect's own return value is not what the caller sees.
        /// </summary>
        public ItemActivate Activate;

        /// <summary>
        /// The getter builds a new dictionary, new PotionData objects and new delegates on every
        /// access, so changes made to a returned entry do not carry over to the next read, and
        /// repeated reads repeat the whole construction.
        /// </summary>
        public static Dictionary<PotionName, PotionData> List
        {
            get
            {
                // Dictionary.Add throws on a duplicate key, so each PotionName may appear only
                // once below.
                var list = new Dictionary<PotionName, PotionData>();

                list.Add(PotionName.PotionOfBlindness,
                    new PotionData()
                    {
                        Name = "potion of blindness",
                        Activate = delegate(Creature user, Item item)
                        {
                            // Four 25-sided dice give a duration from 4 to 100, for example rolls
                            // of 3, 20, 7 and 25 sum to 55.
                            user.SetState(CreatureState.Blind, Rand.Dice(4, 25));
                            Game.SendMessage(user.Name + " cannot see anything!");
                            return true;
                        }
                    }
                );

                list.Add(PotionName.PotionOfCureWounds,
                    new PotionData()
                    {
                        Name = "potion of cure wounds",
                        Activate = delegate(Creature user, Item item)
                        {
                            // Four 4-sided dice heal between 4 and 16 points.
                            user.Heal(Rand.Dice(4, 4));
                            Game.SendMessage(user.Name + " feels better.");
                            return true;
                        }
                    }
                );

                list.Add(PotionName.PotionOfConfusion,
                    new PotionData()
                    {
                        Name = "potion of confusion",
                        Activate = delegate(Creature user, Item item)
                        {
                            Game.SendMessage(user.Name + " feels somewhat dizzy.");
                            // The dizziness message is sent before the state is set; the duration
                            // is two 8-sided dice, 2 to 16.
                            user.SetState(CreatureState.Confuse, Rand.Dice(2, 8));
                            return true;
                        }
                    }
                );

                list.Add(PotionName.PotionOfGainLevel,
                    new PotionData()
                    {
                        Name = "potion of gain level",
                        Activate = delegate(Creature user, Item item)
                        {
                            Game.SendMessage(user.Name + " feels more experienced.");
                            user.GainLevel();
                            return true;
                        }
                    }
                );

                list.Add(PotionName.PotionOfGainStrength,
                    new PotionData()
                    {
                        Name = "potion of gain strength",
                        Activate = delegate(Creature user, Item item)
                        {
                            // The indexer is read, incremented and written back for the Base_Str
                            // entry only; CalcurateEquipments is then called so that whatever it
                            // computes from the status is redone with the new base value. The
                            // other gain potions below follow the same two steps for their own
                            // stat, and none of them sends a message.
                            user.Status[CreatureStatus.Base_Str]++;
                            user.CalcurateEquipments();
                            return true;
                        }
                    }
                );

                list.Add(PotionName.PotionOfGainIntelligence,
                    new PotionData()
                    {
                        Name = "potion of gain intelligence",
                        Activate = delegate(Creature user, Item item)
                        {
                            user.Status[CreatureStatus.Base_Int]++;
                            user.CalcurateEquipments();
                            return true;
                        }
                    }
                );

                list.Add(PotionName.PotionOfGainWisdom,
                    new PotionData()
                    {
                        Name = "potion of gain wisdom",
                        Activate = delegate(Creature user, Item item)
                        {
                            user.Status[CreatureStatus.Base_Wiz]++;
                            user.CalcurateEquipments();
                            return true;
                        }
                    }
                );

                list.Add(PotionName.PotionOfGainDexterity,
                    new PotionData()
                    {
                        Name = "potion of gain dexterity",
                        Activate = delegate(Creature user, Item item)
                        {
                            user.Status[CreatureStatus.Base_Dex]++;
                            user.CalcurateEquipments();
                            return true;
                        }
                    }
                );

                list.Add(PotionName.PotionOfGainConstitution,
                    new PotionData()
                    {
                        Name = "potion of gain constitution",
                        Activate = delegate(Creature user, Item item)
                        {
                            user.Status[CreatureStatus.Base_Con]++;
                            user.CalcurateEquipments();
                            return true;
                        }
                    }
                );

                list.Add(PotionName.PotionOfGainCharisma,
                    new PotionData()
                    {
                        Name = "potion of gain charisma",
                        Activate = delegate(Creature user, Item item)
                        {
                            user.Status[CreatureStatus.Base_Chr]++;
                            user.CalcurateEquipments();
                            return true;
                        }
                    }
                );

                list.Add(PotionName.PotionOfHaste,
                    new PotionData()
                    {
                        Name = "potion of haste",
                        Activate = delegate(Creature user, Item item)
                        {
                            // Two 10-sided dice plus a flat 10 give 12 to 30, so haste never lasts
                            // less than 12.
                            user.SetState(CreatureState.Haste, Rand.Dice(2, 10) + 10);
                            Game.SendMessage(user.Name + " feels quick!");
                            return true;
                        }
                    }
                );

                list.Add(PotionName.PotionOfHalluciation,
                    new PotionData()
                    {
                        Name = "potion of hallucination",
                        Activate = delegate(Creature user, Item item)
                        {
                            // Four 50-sided dice give the widest range here, 4 to 200.
                            user.SetState(CreatureState.Halluciation, Rand.Dice(4, 50));
                            Game.SendMessage("Oh wow! Everything looks so cosmic!");
                            return true;
                        }
                    }
                );

                list.Add(PotionName.PotionOfHealing,
                    new PotionData()
                    {
                        Name = "potion of healing",
                        Activate = delegate(Creature user, Item item)
                        {
                            // Eight 8-sided dice heal 8 to 64 points, twice the dice of cure
                            // wounds with larger faces.
                            user.Heal(Rand.Dice(8, 8));
                            Game.SendMessage(user.Name + " feels much better.");
                            return true;
                        }
                    }
                );

                list.Add(PotionName.PotionOfLevitation,
                    new PotionData()
                    {
                        Name = "potion of levitation",
                        Activate = delegate(Creature user, Item item)
                        {
                            // Two 20-sided dice plus 10 give a duration from 12 to 50.
                            user.SetState(CreatureState.Levitation, Rand.Dice(2, 20) + 10);
                            Game.SendMessage(user.Name + " starts to float in the air!");
                            return true;
                        }
                    }
                );

                list.Add(PotionName.PotionOfMonsterDetection,
                    new PotionData()
                    {
                        Name = "potion of monster detection",
                        Activate = delegate(Creature user, Item item)
                        {
                            // FloorList is walked as a list of lists, visiting every floor of the
                            // user's current level.
                            foreach (List<Floor> floorList in user.CurrentLevel.FloorList)
                            {
                                foreach (Floor floor in floorList)
                                {
                                    // Only the top character on each floor is checked, so a
                                    // monster that is not TopCharacter on its floor is not
                                    // detected here.
                                    if (floor.TopCharacter.Type == CharacterType.Monster)
                                    {
                                        floor.Detect(floor.TopCharacter);
                                    }
                                }
                            }
                            Game.SendMessage(user.Name + " senses the presence of monsters.");
                            return true;
                        }
                    }
                );

                list.Add(PotionName.PotionOfParalysis,
                    new PotionData()
                    {
                        Name = "potion of paralysis",
                        Activate = delegate(Creature user, Item item)
                        {
                            // Paralysis lasts 2 to 10 and, unlike most potions here, sends no
                            // message.
                            user.SetState(CreatureState.Paralyze, Rand.Dice(2, 5));
                            return true;
                        }
                    }
                );

                list.Add(PotionName.PotionOfPoison,
                    new PotionData()
                    {
                        Name = "potion of poison",
                        Activate = delegate(Creature user, Item item)
                        {
                            Game.SendMessage("This burns " + user.Name + "'s throat!");
                            // The message is sent before the poison state is applied; the duration
                            // is 2 to 20.
                            user.SetState(CreatureState.Poison, Rand.Dice(2, 10));
                            return true;
                        }
                    }
                );

                list.Add(PotionName.PotionOfRestoreAbility,
                    new PotionData()
                    {
                        Name = "potion of restore ability",
                        Activate = delegate(Creature user, Item item)
                        {
                            // Restore ability only calls CalcurateEquipments, with no roll or
                            // state change, and then reports success.
                            user.CalcurateEquipments();
                            Game.SendMessage(user.Name + " feels the abilities return.");
                            return true;
                        }
                    }
                );

                list.Add(PotionName.PotionOfSeeInvisible,
                    new PotionData()
                    {
                        Name = "potion of see invisible",
                        Activate = delegate(Creature user, Item item)
                        {
                            user.SetState(CreatureState.SeeInvisible, Rand.Dice(4, 25));
                            Game.SendMessage(user.Name + " can see through things.");
                            return true;
                        }
                    }
                );

                list.Add(PotionName.PotionOfSlow,
                    new PotionData()
                    {
                        Name = "potion of slow",
                        Activate = delegate(Creature user, Item item)
                        {
                            // Same roll as haste, 12 to 30, applied as the Slow state.
                            user.SetState(CreatureState.Slow, Rand.Dice(2, 10) + 10);
                            Game.SendMessage(user.Name + " feels sluggish.");
                            return true;
                        }
                    }
                );

                list.Add(PotionName.PotionOfWater,
                    new PotionData()
                    {
                        Name = "potion of water",
                        Activate = delegate(Creature user, Item item)
                        {
                            // Water has no effect beyond its message, but it is still used up by
                            // the handler added below.
                            Game.SendMessage("This tastes like water.");
                            return true;
                        }
                    }
                );

                // 飲んだ薬を消費する処理
                foreach (var pair in list)
                {
                    // Appended after every effect is assigned, so the consumption runs after the
                    // effect for every potion; if an effect throws, this handler does not run. Its
                    // true is the value the caller gets back from invoking Activate.
                    pair.Value.Activate += delegate(Creature user, Item item)
                    {
                        // Reduces the drunk item's stack by one, passing the drinker along with
                        // the change.
                        item.ChangeStack(-1, user);
                        return true;
                    };
                }

                // The returned dictionary holds one entry for each list.Add call above, twenty in
                // all.
                return list;
            }
        }
    }
}
