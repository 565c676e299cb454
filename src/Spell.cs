/*
 * Holds a table of spells keyed by SpellList, each a delegate that takes a caster, a target and a
 * power, plus the two teleport routines those delegates call. As with the scroll table, List
 * builds a fresh dictionary on every read. Every spell delegate shown returns true, whether or not
 * anything happened.
 */
using System.Collections.Generic;

namespace MonoRogue
{
    public class Spell
    {
        private Spell()
        {
            this.Name = string.Empty;
        }

        public string Name;

        public SpellFunction Function;

        public static Dictionary<SpellList, Spell> List
        {
            get
            {
                Dictionary<SpellList, Spell> list = new Dictionary<SpellList, Spell>();

                list.Add(SpellList.Breath,
                    new Spell()
                    {
                        Name = "Breath",
                        Function = delegate( Creature user, Creature target, int power)
                        {
                            return true;
                        }
                    }
                );

                list.Add(SpellList.Heal,
                    new Spell()
                    {
                        Name = "Heal",
                        Function = delegate( Creature user, Creature target, int power )
                        {
                            target.Heal(power);
                            // Heals the target by the given power, then sends a message.
                            Game.SendMessage(target.Name + " healed somewhat.", true);
                            return true;
                        }
                    }
                );

                list.Add(SpellList.Teleport,
                    new Spell()
                    {
                        Name = "Teleport",
                        Function = delegate( Creature user, Creature target, int power)
                        {
                            // Ignores the target and uses power as the radius. A failed search is
                            // not reported, and the delegate still returns true.
                            TeleportSelf(user, power);
                            return true;
                        }
                    }
                );

                list.Add(SpellList.TeleportOther,
                    new Spell()
                    {
                        Name = "Teleport Other",
                        Function = delegate( Creature user, Creature target, int power)
                        {
                            TeleportOther(user, target, power);
                            return true;
                        }
                    }
                );

                return list;
            }
        }

        /// <summary>
        /// Weighs the caster's Temp_Int, Level, a dice roll and power against the target's
        /// Temp_Int, HitDice and a second roll. For example, 10 + 5 + 7 + 0 = 22 against 8 + 10 + 6
        /// = 24 leaves -2, so the target resists.
        /// </summary>
        public static bool TeleportOther ( Creature user, Creature target, int power)
        {
        	// テレポートさせる魔法 ターゲットをダンジョン内ランダムな位置に飛ばす
            // ターゲットと使用者のステータスからresistanceの判定を行う
            int resistance = (int)user.Status[CreatureStatus.Temp_Int]
                 + (int)user.Status[CreatureStatus.Level]
                 + Rand.Dice(2, 6) + power;

            resistance -= (int)target.Status[CreatureStatus.Temp_Int]
                + (int)target.Status[CreatureStatus.HitDice] + Rand.Dice(2, 6);

            // A caster aimed at itself never resists. The landing radius is fixed at 30 whatever
            // the power, and true is returned in every case.
            if( ( target != user ) && ( resistance < 0 ) )
            {
                Game.SendMessage(target.ShowName + " resisted.");
                return true;
            }
            else if (TeleportSelf( target, 30))
            {
                Game.SendMessage(target.ShowName + " teleported away.");
            }

            return true;
        }

        /// <summary>
        /// Makes up to 100 random tries for a tile whose distance lies between rad / 2 (integer
        /// division) and rad; with rad 30 that is 15 to 30. A tile is accepted only if no creature
        /// stands on it and its terrain does not block sight, which rules out walls and closed or
        /// hidden doors. If every try fails, the method returns false and the creature stays where
        /// it is.
        /// </summary>
        public static bool TeleportSelf( Creature user, int rad)
        {
            for (int i = 0; i < 100; i++)
            {
                int x = Rand.Dice(Level.Width - 2);
                int y = Rand.Dice(Level.Height - 2);

                if (Utility.Distance(user.P, new Position(x, y)) > rad)
                {
                    continue;
                }
                else if (Utility.Distance(user.P, new Position(x, y)) < rad / 2)
                {
                    continue;
                }
                else
                {
                    Floor f = user.CurrentLevel.Floor(x, y);

                    if (!f.HasCreature && !f.Terrain.Los_Block)
                    {
                        // Move takes an offset, so the absolute target is turned into a delta from
                        // the current position.
                        user.Move(x - user.X, y - user.Y, true);
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
