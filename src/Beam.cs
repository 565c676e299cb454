/*
 * Traces a straight line of floor cells from a source creature toward a target position and
 * applies one attribute's effect to creatures on it. A constructor computes that line once through
 * Utility.LineOfSight_List with a fixed reach of 99 and stores the firing settings. Fire then
 * walks the stored cells, either damaging each Monster or Player found or giving it a state or
 * spell, and stops at the first creature unless the beam penetrates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MonoRogue
{
    class Beam
    {
        /// <summary>
        /// Gives a penetrating beam that passes over the first cell, so nothing there is struck.
        /// </summary>
        public Beam(Creature source, Position target, Attribute attr, int hit, int dam)
        {
            Locus = Utility.LineOfSight_List(source.P, target, 99);
            Source = source;
            Target = target;
            Attribute = attr;
            Damage = dam;
            Hit = hit;
            Range = 99;
            IsPenetrate = true;
            SelfHit = false;
        }
        /// <summary>
        /// Same setup, but the caller chooses whether the beam stops at its first creature and
        /// whether it may strike the first cell.
        /// </summary>
        public Beam(Creature source, Position target, Attribute attr, int hit, int dam, bool isPenetrate, bool selfHit)
        {
            Locus = Utility.LineOfSight_List(source.P, target, 99);
            Source = source;
            Target = target;
            Attribute = attr;
            Damage = dam;
            Hit = hit;
            Range = 99;
            IsPenetrate = isPenetrate;
            SelfHit = selfHit;
        }
        public Creature Source { get; private set; }
        public Position Target { get; private set; }
        /// <summary>
        /// Cells from LineOfSight_List in walking order; Fire treats a null list as nothing to do.
        /// </summary>
        public List<Floor> Locus { get; private set; }
        public bool IsPenetrate { get; private set; }
        public bool SelfHit { get; private set; }
        public Attribute Attribute { get; private set; }
        public int Damage { get; private set; }
        public int Hit { get; private set; }
        public int Range { get; private set; }
        public void Fire()
        {
            if (Locus == null)
            {
                return;
            }
            // The walk is capped by both the list length and Range, so a 120-cell list visits only
            // cells 0 to 98.
            for (int i = 0; i < Math.Min(Locus.Count, Range); ++i )
            {
                // The first cell is struck only when SelfHit is set and Target has the same X and
                // Y as Source; otherwise the walk starts at the second cell.
                if (i == 0)
                {
                    if (!SelfHit)
                    {
                        continue;
                    }
                    if (Target.X != Source.X || Target.Y != Source.Y)
                    {
                        continue;
                    }
                }
                // The casts below rely on this check that the top character is a Monster or
                // Player.
                CharacterType t = Locus[i].TopCharacter.Type;
                if (t == CharacterType.Monster || t == CharacterType.Player)
                {
                    // Damage is read by each effect in its own way: as hit damage, as the length
                    // of Haste or Invisible, or as the amount passed to the teleport and heal
                    // spells.
                    switch (Attribute)
                    {
                        case Attribute.Fire:
                        case Attribute.Acid:
                        case Attribute.Elec:
                        case Attribute.Cold:
                        case Attribute.Poison:
                        case Attribute.Water:
                        case Attribute.None:
                            {
                                ((Creature)Locus[i].TopCharacter).GetDamage(Damage, Hit , Attribute, AttackType.Normal,Source);
                                break;
                            }
                        case Attribute.Haste:
                            {
                                ((Creature)Locus[i].TopCharacter).SetState(CreatureState.Haste, Damage, false);
                                break;
                            }
                        case Attribute.Invisible:
                            {
                                ((Creature)Locus[i].TopCharacter).SetState(CreatureState.Invisible, Damage, false);
                                break;
                            }
                        case Attribute.Teleport:
                            {
                                Spell.List[SpellList.TeleportOther].Function(Source,(Creature)Locus[i].TopCharacter,Damage);
                                break;
                            }
                        case Attribute.Healing:
                            {
                                Spell.List[SpellList.Heal].Function(Source, (Creature)Locus[i].TopCharacter, Damage);
                                break;
                            }
                    }
                    // A creature whose attribute matches no case takes no effect, yet it still
                    // stops a non-penetrating beam.
                    if (!IsPenetrate)
                    {
                        break;
                    }
                }
            }
        }
    }
}
