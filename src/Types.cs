/*
 * Holds the shared delegate signatures and the enums the rest of the game keys on. Several enums
 * are bit flags in which each member owns its own bit, so values combine with | and are tested
 * with &. Others use character values, so a console character can be cast straight to Direction,
 * WallChar or DoorType. CreatureStatus keys the Status lookup used in Trap.Search, and SpellList
 * indexes Spell.List, as Trap.React does for teleport.
 */
using System;
namespace MonoRogue
{
	/// <summary>
	/// Trap.React calls a SpellFunction with the same creature as user and target and a power of
	/// 20.
	/// </summary>
	public delegate bool SpellFunction(Creature user, Creature target, int power);
	public delegate bool MonsterAI(Monster monster);
	public delegate bool ItemActivate(Creature user, Item item);
	//creature data
	[Flags]
	public enum CreatureState
	{
		/// <summary>
		/// Normal takes bit 0 instead of 0, so a creature with no other state still has one bit
		/// set. Each later state moves one bit higher, up to Telepathy at bit 18, which fits easily
		/// in an int.
		/// </summary>
		Normal = 0b1,
		Berserk = 0b10,
		Bless = 0b100,
		Blind = 0b1000,
		Confuse = 0b10000,
		Cut = 0b100000,
		Fear = 0b1000000,
		Haste = 0b10000000,
		Hero = 0b100000000,
		Halluciation = 0b1000000000,
		Invisible = 0b10000000000,
		Levitation = 0b100000000000,
		Paralyze = 0b1000000000000,
		Poison = 0b10000000000000,
		SeeInvisible = 0b100000000000000,
		Stun = 0b1000000000000000,
		Sleep = 0b10000000000000000,
		Slow = 0b100000000000000000,
		Telepathy = 0b1000000000000000000
	}
	//item state datas
	public enum Attribute
	{
		/// <summary>
		/// These are plain sequential values, not flags. Trap.React passes None for blades, arrows
		/// and darts, and a matching element for the other damaging traps.
		/// </summary>
		Fire,
		Acid,
		Elec,
		Cold,
		Poison,
		Nether,
		Water,
		Paralysis,
		Confusion,
		Fear,
		StealItem,
		StealGold,
		Healing,
		Teleport,
		Haste,
		Invisible,
		None
	}
	[Flags]
	public enum AttackType
	{
		/// <summary>
		/// None is 0, the empty set. CounterAttack sits at 4096, so bits 9 to 11 are not used by
		/// any member.
		/// </summary>
		None = 0,
		Normal = 1,
		Bite = 2,
		Slash = 4,
		Weapon = 8,
		Gaze = 16,
		Craw = 32,
		Touch = 64,
		Shoot = 128,
		Throw = 256,
		CounterAttack = 4096
	}
	[Flags]
	public enum HungryStatus
	{
		/// <summary>
		/// Each hunger level from Engorged (1) to Starving (128) owns one bit, and None is 0.
		/// </summary>
		None = 0,
		Engorged = 1,
		VeryFull = 2,
		Full = 4,
		Normal = 8,
		Hungry = 16,
		VeryHungry = 32,
		NearStarving = 64,
		Starving = 128
	}
	public enum BUCState
	{
		Blessed,
		UnCursed,
		Cursed
	}
	
	public enum CreatureStatus
	{
		/// <summary>
		/// Last comes after every status, so its numeric value equals the number of members before
		/// it.
		/// </summary>
		MaxHP_base,
		MaxHP,
		CurrentHP,
		MaxMP,
		CurrentMP,
		BaseSpeed,
		CurrentSpeed,
		Food,
		FoodMax,
		Temp_Str,
		Temp_Int,
		Temp_Wiz,
		Temp_Dex,
		Temp_Con,
		Temp_Chr,
		Base_Str,
		Base_Int,
		Base_Wiz,
		Base_Dex,
		Base_Con,
		Base_Chr,
		Level,
		HitDice,
		Experience,
		T_Berserk,
		T_Bless,
		T_Blind,
		T_Confuse,
		T_ConfAttack,
		T_Fear,
		T_Haste,
		T_Hero,
		T_Halluciation,
		T_Invisible,
		T_Levitation,
		T_Paralyze,
		T_Poison,
		T_SeeInvisible,
		T_Sleep,
		T_Slow,
		T_Stun,
		T_Telepathy,
		T_Wounds,
		ResFire,
		ResAcid,
		ResCold,
		ResElec,
		ResPois,
		SeeInvisible,
		Levitation,
		Regeneration,
		RandomTeleport,
		Hungry,
		HitBonus,
		DamageBonus,
		BaseArmourClass,
		CurrentArmourClass,
		BaseDodging,
		CurrentDodging,
		Stealthy,
		Last
	}
	public enum CharacterType
	{
		Item,
		Floor,
		Player,
		Monster
	}
	public enum Direction
	{
		/// <summary>
		/// Each value is a character, so a char from Utility.ConsoleInputToChar casts straight to a
		/// Direction; ConsoleKey.K becomes 'k', which is Up. NextFloor gives Center and Fail no
		/// offset, so they return the starting floor.
		/// </summary>
		Up = 'k',
		UpRight = 'u',
		Right = 'l',
		DownRight = 'n',
		Down = 'j',
		DownLeft = 'b',
		Left = 'h',
		UpLeft = 'y',
		Center = '.', 
		Fail = '/'
	}
	//item state datas
	public enum ItemStatus{
		ProtectFire,ProtectAcid,ProtectElec,ProtectCold,ProtectPoison,ResFire,ResAcid,ResElec,ResCold,ResPoison,Levitation,SeeInvisible,SustainAbility,
		Regeneration,RandomTeleport, ArmourClassBase,ArmourClassBonus,DodgingBase, DodgingBonus,HitBase, HitBonus, DiceNum,DiceSide,DamageBonus, HandsInfo,EquipType,Throwable,Ranged,Ammo,Identified,BUCState,
		StrBonus,IntBonus,WizBonus,DexBonus,ConBonus,ChrBonus,
		SpeedBonus,Weight,Stacks,Charge,UseTurn,Calorie,BaseItem
	}
	[Flags]
	public enum ItemType
	{
		/// <summary>
		/// Each item type owns one bit. Rings jumps to 0B100000000, so 0b10000000 is left
		/// unassigned.
		/// </summary>
		None=0, Gold = 0B1, Food = 0B10, Wand = 0B100, Scroll = 0B1000, Potion = 0B10000, Weapon = 0B100000, Armors = 0b1000000,
		Rings = 0B100000000, Amulets = 0B1000000000, Others=0b100000000000
	}
	[Flags]
	public enum IdentState
	{
		/// <summary>
		/// Identified is 0b1111, which includes a fourth bit that no other member names. OR-ing the
		/// three known flags gives 0b0111, which does not equal Identified.
		/// </summary>
		UnIdentified = 0b0000 ,  BUC_Known = 0b0001, Ego_Known = 0b0010, Value_Known = 0b0100, Identified = 0b1111
	}
	//slot datas
	[Flags]
	public enum Slot {
		/// <summary>
		/// Each equipment slot, from RightHand up to Quiver, owns one bit. None is 0 and still
		/// means the empty set even though it is declared last.
		/// </summary>
		RightHand = 0B1,
		LeftHand = 0B10,
		BodyArmour = 0B100,
		Cloak = 0B1000,
		Head = 0B10000,
		Gloves = 0B100000,
		Boots = 0B1000000,
		RightRing = 0B10000000,
		LeftRing = 0B100000000,
		Amulet = 0B1000000000,
		Quiver = 0B10000000000,
		None = 0
	}
	public enum HandsInfo
	{
		OneHand, TwoHand, Half, None
	}
	public enum Answer
	{
		No, Yes
	}
	public enum Priority
	{
		ItemNormal
	}
	public enum WallChar
	{
		/// <summary>
		/// The values are the characters drawn for each kind of wall.
		/// </summary>
		HORIZON = '-', VERTICAL = '|', NODIR = '#'
	}
	public enum TileNum
	{
		Dirt = 0, Wall_Nodir = 1, Wall_Horizon = 2, Wall_Vertical = 3, Door = 4,
		Player = 100
	}
	public enum TerrainType
	{
		/// <summary>
		/// Trap passes Trap = 8 to its Terrain base.
		/// </summary>
		NormalFloor = 0, UpStair = 1, DownStair = 2, Door_Vertical = 3, Door_Horizon = 4,
		Wall_Nodir = 5, Wall_Horizon = 6, Wall_Vertical = 7, Trap = 8
	}
	public enum TrapType
	{
		/// <summary>
		/// Trap_Random never survives construction: the Trap constructor replaces it with one of
		/// the ten concrete kinds from a dice roll.
		/// </summary>
		Trap_Dart,
		Trap_Arrow,
		Trap_Blade,
		Trap_Teleport,
		Trap_Door,
		Trap_Water,
		Trap_Fire,
		Trap_Ice,
		Trap_Elec,
		Trap_Pois,
		Trap_Random
	}
	public enum RoomType
	{
		NoRoom, Path, NormalRoom, Maze
	}
	public enum DoorType
	{
		Horizon = '-',Vertical = '|'
	}
	#region Items
	public enum WeaponName
	{
		Dagger,
		SilverDagger,
		Knife,
		HandAxe,
		SilverAxe,
		GoldenAxe,
		BattleAxe,
		PickAxe,
		Mattock,
		ShortSword,
		BroadSword,
		LongSword,
		Katana,
		Scimitar,
		Saber,
		SilverSaber,
		GreatSword,
		Club,
		GiantClub,
		Mace,
		MorningStar,
		Flail,
		WarHammer,
		Quarterstaff,
		Glaive,
		Bardiche,
		Halberd,
		Spear,
		Trident,
		Javelin,
		Lance,
		Bow,
		CrossBow,
		Arrow,
		SilverArrow,
		Bolt,
		Sling,
		Stone,
		Dart,
		UnicornHorn
	}
	public enum ArmourName
	{
		Robe,
		LeatherArmour,
		RingMail,
		ScaleMail,
		ChainMail,
		BandedMail,
		SplintMail,
		PlateMail,
		CrystalPlateMail,
		TrollHide,
		TrollLeatherArmour,
		DragonScale,
		DragonArmour,
		Cloak,
		Gloves,
		Helmet,
		Cap,
		WizardHat,
		Boots,
		Buckler,
		Shield
	}
	public enum ScrollName
	{
		ScrollOfAggravateMonster,
		ScrollOfCreateMonster,
		ScrollOfEnchantArmour,
		ScrollOfEnchantWeapon,
		ScrollOfFoodDetection,
		ScrollOfGenocide,
		ScrollOfGoldDetction,
		ScrollOfSleepMonster,
		ScrollOfIdentify,
		ScrollOfLight,
		ScrollOfMagicMapping,
		ScrollOfNothing,
		ScrollOfPanicMonster,
		ScrollOfProtectArmor,
		ScrollOfRemoveCurse,
		ScrollOfSleep,
		ScrollOfCauseFear,
		ScrollOfTeleportation
	}
	public enum PotionName
	{
		PotionOfBlindness,
		PotionOfCureWounds,
		PotionOfConfusion,
		PotionOfGainLevel,
		PotionOfGainStrength,
		PotionOfGainIntelligence,
		PotionOfGainWisdom,
		PotionOfGainDexterity,
		PotionOfGainConstitution,
		PotionOfGainCharisma,
		PotionOfHaste,
		PotionOfHalluciation,
		PotionOfHealing,
		PotionOfLevitation,
		PotionOfMonsterDetection,
		PotionOfParalysis,
		PotionOfPoison,
		PotionOfRestoreAbility,
		PotionOfSeeInvisible,
		PotionOfSlow,
		PotionOfWater
	}
	public enum WandName
	{
		WandOfHaste,
		WandOfHealing,
		WandOfTeleport,
		WandOfInvisible,
		WandOfMagicMissile,
		WandOfFire,
		WandOfCold
	}
	public enum RingName
	{
		RingOfPoisonResistance,
		RingOfFireResistance,
		RingOfColdResistance,
		RingOfSlaying,
		RingOfTeleport,
		RingOfLevitation,
		RingOfSeeInvisible,
		RingOfHunger,
		RingOfRegeneration,
		RingOfSustainAbility,
		RingOfSustaince,
		RingOfProtection,
		RingOfEvasion,
		RingOfStrength,
		RingOfDexterity,
		RingOfConstitution
	}
	public enum AmuletName
	{
		AmuletOfAcidResistance,
		AmuletOfYender
	}
	public enum FoodName
	{
		BreadRation,
		MeatRation,
		Sausage,
		Snozzcumber,
		Orange,
		Banana,
		Lemon,
		Pear,
		Apple,
		Apricot,
		Choko,
		Rambutan,
		Lychee,
		Starwberry,
		Grape,
		Sultana,
		RoyalJelly,
		Honeycomb,
		Pizza,
		Cheese,
		SlimeMold
		
	}
	#endregion Items
	#region Spells
	public enum SpellList
	{
		/// <summary>
		/// These values index Spell.List; Trap.React looks up Teleport.
		/// </summary>
		Teleport,
		TeleportOther,
		Heal,
		MagicMissile,
		Breath
	}
	#endregion Spells
	#region Monster
	[Flags]
	public enum MonsterFlags : ulong
	{
		/// <summary>
		/// The underlying type is ulong. None is bit 0, so it is a real set bit and not the empty
		/// set. Bits 10–11 and 21–23 are unassigned, and DwarfGear sits on bit 31.
		/// </summary>
		None = 0B1, Normal = 0B10, Wizard = 0B100, Bat = 0B1000, Mold = 0B10000, Gridbug = 0B100000,Dragon = 0B1000000,
		FloatingEye = 0B10000000, Mimic = 0B100000000, Humanoid = 0B1000000000,
		ASleep = 0B1000000000000, Invisible = 0B10000000000000,
		ResFire = 0B100000000000000, ResAcid = 0B1000000000000000,ResCold = 0B10000000000000000,
		ResElec = 0B100000000000000000, ResPois = 0B1000000000000000000, ResNether = 0B10000000000000000000,
		Regeneration = 0B100000000000000000000,
		OgreWeapon = 0B1000000000000000000000000, GnomeWeapon = 0B10000000000000000000000000, KoboldWeapon = 0B100000000000000000000000000,
		CentaurWeapon = 0B1000000000000000000000000000, GoblinWeapon = 0B10000000000000000000000000000,
		OrcGear = 0B100000000000000000000000000000, ElfGear = 0B1000000000000000000000000000000, DwarfGear = 0B10000000000000000000000000000000
	}
	#endregion Monster
	public enum PlayerClass
	{
		/// <summary>
		/// Utility.ClassName maps each class to its display string.
		/// </summary>
		Warrior,
		Rogue,
		Wizard
	}
}
