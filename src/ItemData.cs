/*
 * Defines item materials and how each reacts to elemental damage, plus a lookup over static
 * per-kind item tables, with the weapon table built here. Damage of some Attribute reaches an item
 * through Material.Damaged, which routes it to one of six virtual hooks. A material subclass
 * overrides only the hooks that affect it, either escalating a damage word in the item's ItemEgo
 * through DamageItem or taking one off the item's stack. Items point at the shared static
 * instances on Material, and these classes keep no per-item state. ItemData fills its static
 * tables from each data class's List property when Initiallize runs, and its indexers then read
 * from those tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MonoRogue
{
    /// <summary>
    /// Pairs an item's material with the callback run when the item is activated; the callback
    /// receives the user and the item and returns a bool.
    /// </summary>
    public class ItemProperty
    {
        public Material Material { get; private set; }
        public ItemActivate Activation;

        public ItemProperty(Material material)
        {
            Material = material;
            // With no activation given, the callback ignores both arguments and always reports
            // true.
            Activation = (user, item) => { return true; };
        }

        /// <summary>
        /// The supplied activation is stored as given, with no check on it.
        /// </summary>
        public ItemProperty(Material material, ItemActivate activation)
        {
            Material = material;
            Activation = activation;
        }
    }

    /// <summary>
    /// Base for every material; the default hooks do nothing, so a subclass only states the
    /// attributes that change its items.
    /// </summary>
    public abstract class Material
    {
        /// <summary>
        /// Protected, so only subclasses construct materials; the shared instances below are built
        /// once, when Material is first used.
        /// </summary>
        protected Material()
        {
        }

        /* 素材 */
        public static Steel Steel = new Steel();
        /// <summary>
        /// Item tables assign these shared objects, e.g. WeaponData sets Material =
        /// Material.Silver, so all silver items hold the same instance.
        /// </summary>
        public static Silver Silver = new Silver();
        public static Gold Gold = new Gold();
        public static Wooden Wooden = new Wooden();
        public static Paper Paper = new Paper();
        public static Leather Leather = new Leather();
        public static Stone Stone = new Stone();
        public static Bone Bone = new Bone();
        public static Cloth Cloth = new Cloth();
        public static Crystal Crystal = new Crystal();
        public static Water Water = new Water();
        public static Meat Meat = new Meat();
        public static Bread Bread = new Bread();
        public static ProcessedFood ProcessedFood = new ProcessedFood();
        public static Vegetable Vegetable = new Vegetable();

        /// <summary>
        /// ダメージを受けた素材ならそれぞれの属性が使用される
        /// </summary>
        public void Damaged(Item item, Character character, Attribute type)
        {
            // Only these six attributes reach a hook; any other Attribute value falls through the
            // switch and leaves the item unchanged.
            switch(type)
            {
            case Attribute.Acid:
                DamagedAcid(item, character);
                break;
            case Attribute.Cold:
                DamagedCold(item, character);
                break;
            case Attribute.Elec:
                DamagedElec(item, character);
                break;
            case Attribute.Fire:
                DamagedFire(item, character);
                break;
            case Attribute.Water:
                DamagedWater(item, character);
                break;
            case Attribute.Poison:
                DamagedPoison(item, character);
                break;
            }
        }

        /// <summary>
        /// Empty defaults: Silver, Gold, Stone, Bone, Crystal, Meat, Bread, ProcessedFood and
        /// Vegetable override none, so Damaged never changes their items.
        /// </summary>
        protected virtual void DamagedAcid(Item item, Character character){ }
        protected virtual void DamagedFire(Item item, Character character){ }
        protected virtual void DamagedElec(Item item, Character character){ }
        protected virtual void DamagedCold(Item item, Character character){ }
        protected virtual void DamagedPoison(Item item, Character character){ }
        protected virtual void DamagedWater(Item item, Character character){ }

        /// <summary>
        /// アイテムの状態に応じて、損傷の接頭辞を付けてダメージを与える
        /// </summary>
        protected void DamageItem(Item item, string prefix)
        {
            // Since && binds tighter than ||, this returns when the ego already holds the
            // "throughly" form, or when the item is armour whose base plus bonus armour class is
            // zero. In both cases there is no further damage and Ident_Ego is not called.
            if(item.ItemEgo.Contains("throughly " + prefix) || item.Data(ItemStatus.ArmourClassBonus) + item.Data(ItemStatus.ArmourClassBase) == 0 && item.Itemtype == ItemType.Armors)
                return;
            else if(item.ItemEgo.Contains("very " + prefix))
            {
                // The "very" form is checked before the bare word because "very burnt" also
                // contains "burnt"; e.g. "very burnt " becomes "throughly burnt ", the last step.
                item.ItemEgo = item.ItemEgo.Replace("very " + prefix, "throughly " + prefix);
                item.DamagedByElement();
            }
            else if(item.ItemEgo.Contains(prefix))
            {
                // The first repeat of the same damage upgrades the bare word, e.g. "burnt "
                // becomes "very burnt ". Replace changes every occurrence of the word in the ego.
                item.ItemEgo = item.ItemEgo.Replace(prefix, "very " + prefix);
                item.DamagedByElement();
            }
            else
            {
                // The word is appended with a trailing space so a second damage word stays
                // separate; e.g. a "burnt " item hit by acid becomes "burnt corroded ", and each
                // word then escalates on its own.
                item.ItemEgo = item.ItemEgo + prefix + " ";
                item.DamagedByElement();
            }
            // Runs after any of the three branches that changed the ego; each of those branches
            // has also called DamagedByElement exactly once.
            item.Ident_Ego();
        }
    }

    /// <summary>
    /// 素材：木製性
    /// 主な素材：木
    /// 炎：耐性が「焼け」に落ちる
    /// </summary>
    public class Wooden : Material
    {
        /// <summary>
        /// Wood reacts to acid and fire, each with its own damage word and protection check.
        /// </summary>
        public Wooden(){}

        /// <summary>
        /// ダメージを受けたらアイテムからのメソッドに以下の式を渡す
        /// </summary>
        protected override void DamagedAcid(Item item, Character character)
        {
            // Only a protection value above zero blocks damage; zero or negative values still let
            // the item degrade.
            if(item.Data(ItemStatus.ProtectAcid) > 0)
                return;
            DamageItem(item, "corroded");
        }

        /// <summary>
        /// ダメージを受けたらアイテムからのメソッドに以下の式を渡す
        /// </summary>
        protected override void DamagedFire(Item item, Character character)
        {
            // Fire is checked against ProtectFire, separately from acid, so an item can resist one
            // element and not the other.
            if(item.Data(ItemStatus.ProtectFire) > 0)
                return;
            DamageItem(item, "burnt");
        }
    }

    /// <summary>
    /// 素材：金属性
    /// 主な素材：金属
    /// 酸・水：耐性が「錆び」に落ちる
    /// </summary>
    public class Steel : Material
    {
        /// <summary>
        /// Metal reacts to acid and water, and both write the same "rusty" word.
        /// </summary>
        public Steel(){}

        /// <summary>
        /// ダメージを受けたらアイテムからのメソッドに以下の式を渡す
        /// </summary>
        protected override void DamagedAcid(Item item, Character character)
        {
            // Acid damage steps the item along the rusty, very rusty, throughly rusty chain in
            // DamageItem.
            if(item.Data(ItemStatus.ProtectAcid) > 0)
                return;
            DamageItem(item, "rusty");
        }

        /// <summary>
        /// ダメージを受けたらアイテムからのメソッドに以下の式を渡す
        /// </summary>
        protected override void DamagedWater(Item item, Character character)
        {
            // Water uses the same word as acid, so water and acid damage both advance one shared
            // rust chain rather than two separate ones.
            if(item.Data(ItemStatus.ProtectAcid) > 0)
                return;
            DamageItem(item, "rusty");
        }
    }

    /// <summary>
    /// 素材：銀製性
    /// 主な素材：銀
    /// </summary>
    public class Silver : Material
    {
        /// <summary>
        /// No hooks, so elemental damage never changes silver items such as the silver dagger,
        /// saber, axe and arrow in the weapon table.
        /// </summary>
        public Silver(){}
    }

    /// <summary>
    /// 素材：金製性
    /// 主な素材：金
    /// </summary>
    public class Gold : Material
    {
        /// <summary>
        /// No hooks, so the golden axe is never changed by elemental damage.
        /// </summary>
        public Gold(){}
    }

    /// <summary>
    /// 素材：革性
    /// 主な素材：革
    /// 炎：耐性が「焼け」に落ちる
    /// 酸：耐性が「腐食」に落ちる
    /// </summary>
    public class Leather : Material
    {
        /// <summary>
        /// Leather reacts exactly as Wooden and Cloth do; the sling in the weapon table is the
        /// leather item there.
        /// </summary>
        public Leather(){}

        /// <summary>
        /// ダメージを受けたらアイテムからのメソッドに以下の式を渡す
        /// </summary>
        protected override void DamagedAcid(Item item, Character character)
        {
            // Same acid rule as Wooden: a positive ProtectAcid stops the corroded word from being
            // added or escalated.
            if(item.Data(ItemStatus.ProtectAcid) > 0)
                return;
            DamageItem(item, "corroded");
        }

        /// <summary>
        /// ダメージを受けたらアイテムからのメソッドに以下の式を渡す
        /// </summary>
        protected override void DamagedFire(Item item, Character character)
        {
            // Same fire rule as Wooden: a positive ProtectFire stops the burnt word.
            if(item.Data(ItemStatus.ProtectFire) > 0)
                return;
            DamageItem(item, "burnt");
        }
    }

    /// <summary>
    /// 素材：石性
    /// 主な素材：石
    /// </summary>
    public class Stone : Material
    {
        /// <summary>
        /// No hooks, so stones used as ammo or thrown are never changed by elemental damage.
        /// </summary>
        public Stone(){}
    }

    /// <summary>
    /// 素材：白骨性
    /// 主な素材：骨
    /// </summary>
    public class Bone : Material
    {
        /// <summary>
        /// No hooks; the unicorn horn in the weapon table uses this material.
        /// </summary>
        public Bone(){}
    }
    
    /// <summary>
    /// 素材：液体性
    /// 主な素材：水、虹色のゼリー
    /// 炎:そのアイテムが蒸発する
    /// ひょう:アイテムが破片となって砕け散る
    /// </summary>
    public class Water : Material
    {
        /// <summary>
        /// Liquids lose whole units to fire and cold instead of gaining a damage word, and no
        /// protection value is checked.
        /// </summary>
        public Water(){}

        /// <summary>
        /// 蒸発する
        /// </summary>
        protected override void DamagedFire(Item item, Character character)
        {
            // One unit is taken off the stack each time the hook runs, with character passed along
            // to ChangeStack.
            item.ChangeStack(-1, character);
            // The message is sent without a sight check, unlike the paper acid case, and ShowName
            // is read after the stack has changed.
            Game.SendMessage(item.ShowName + " evaporates!");
        }

        /// <summary>
        /// 破片となって砕け散る
        /// </summary>
        protected override void DamagedCold(Item item, Character character)
        {
            // Cold follows the same path as fire, one unit per hit; only the message text differs.
            item.ChangeStack(-1, character);
            Game.SendMessage(item.ShowName + " shatters!");
        }
    }

    /// <summary>
    /// 素材：紙性
    /// 主な素材：紙
    /// 炎：アイテムが消失
    /// 酸：アイテムが消失
    /// </summary>
    public class Paper : Material
    {
        /// <summary>
        /// Paper loses whole units to acid and fire, again with no protection check.
        /// </summary>
        public Paper(){}

        /// <summary>
        /// ダメージ時の追加効果
        /// </summary>
        protected override void DamagedAcid(Item item, Character character)
        {
            // One unit is removed whether or not anyone sees it; only the message depends on
            // sight.
            item.ChangeStack(-1, character);
            // The message is shown only when a line of sight with range 7 joins the character's
            // position and the player's.
            if(Utility.LineOfSight(character.P, Game.Player.P, 7))
                Game.SendMessage(item.ShowName + " melt!");
        }

        /// <summary>
        /// ダメージを受けたらの追加効果
        /// </summary>
        protected override void DamagedFire(Item item, Character character)
        {
            // Unlike the acid case, the fire message is sent without a sight check.
            item.ChangeStack(-1, character);
            Game.SendMessage(item.ShowName + " burns up!");
        }
    }

    /// <summary>
    /// 素材：布性
    /// 主な素材：布
    /// 炎：耐性が「焼け」に落ちる
    /// 酸：耐性が「腐食」に落ちる
    /// </summary>
    public class Cloth : Material
    {
        /// <summary>
        /// Cloth reacts exactly as Wooden and Leather do: corroded from acid, burnt from fire.
        /// </summary>
        public Cloth(){}

        /// <summary>
        /// ダメージを受けたらアイテムからのメソッドに以下の式を渡す
        /// </summary>
        protected override void DamagedAcid(Item item, Character character)
        {
            // A positive ProtectAcid blocks corrosion; otherwise DamageItem adds or escalates the
            // word.
            if(item.Data(ItemStatus.ProtectAcid) > 0)
                return;
            DamageItem(item, "corroded");
        }

        /// <summary>
        /// ダメージを受けたらアイテムからのメソッドに以下の式を渡す
        /// </summary>
        protected override void DamagedFire(Item item, Character character)
        {
            // A positive ProtectFire blocks burning; otherwise the burnt chain advances one step.
            if(item.Data(ItemStatus.ProtectFire) > 0)
                return;
            DamageItem(item, "burnt");
        }
    }

    /// <summary>
    /// 素材：硬性（かたさ）
    /// 主な素材：石、ガラス
    /// </summary>
    public class Crystal : Material
    {
        /// <summary>
        /// No hooks, so Damaged leaves crystal items unchanged for every attribute.
        /// </summary>
        public Crystal(){}
    } 

    /// <summary>
    /// 素材：肉性
    /// 主な素材：肉
    /// </summary>
    public class Meat : Material
    {
        /// <summary>
        /// No hooks; meat items are unaffected by elemental damage.
        /// </summary>
        public Meat(){}
    }

    /// <summary>
    /// 素材：パン性
    /// 主な素材：パン
    /// </summary>
    public class Bread : Material
    {
        /// <summary>
        /// No hooks; bread items are unaffected by elemental damage.
        /// </summary>
        public Bread(){}
    }

    /// <summary>
    /// 素材：加工性
    /// 主な素材：お菓子
    /// </summary>
    public class ProcessedFood : Material
    {
        /// <summary>
        /// No hooks; processed food items are unaffected by elemental damage.
        /// </summary>
        public ProcessedFood(){}
    }

    /// <summary>
    /// 素材：野菜性
    /// 主な素材：野菜、果物
    /// </summary>
    public class Vegetable : Material
    {
        /// <summary>
        /// No hooks; vegetable items are unaffected by elemental damage.
        /// </summary>
        public Vegetable(){}
    }

    /// <summary>
    /// Lookup over every item kind's static table, with one indexer per name enum; Initiallize must
    /// run before any indexer is used.
    /// </summary>
    public class ItemData
    {
        /// <summary>
        /// Static, so all ItemData instances share these tables; they stay null until Initiallize
        /// assigns them.
        /// </summary>
        private static Dictionary<WeaponName, WeaponData> _WeaponData;
        private static Dictionary<ArmourName, ArmourData> _ArmourData;
        private static Dictionary<FoodName, FoodData> _FoodData;
        private static Dictionary<ScrollName, ScrollData> _ScrollData;
        private static Dictionary<WandName, WandData> _WandData;
        private static Dictionary<RingName, RingData> _RingData;
        private static Dictionary<AmuletName, AmuletData> _AmuletData;
        private static Dictionary<PotionName, PotionData> _PotionData;

        public ItemData()
        {
        }

        /// <summary>
        /// Each List getter builds a new dictionary, so calling this again replaces every table
        /// with freshly built entries, and entries read earlier stay with the old tables.
        /// </summary>
        public void Initiallize()
        {
            _WeaponData = WeaponData.List;
            _ArmourData = ArmourData.List;
            _FoodData = FoodData.List;
            _ScrollData = ScrollData.List;
            _WandData = WandData.List;
            _RingData = RingData.List;
            _AmuletData = AmuletData.List;
            _PotionData = PotionData.List;
        }

        /// <summary>
        /// C# picks the overload by the argument's enum type, e.g. data[WeaponName.Dagger] returns
        /// the dagger entry. A name missing from the table throws KeyNotFoundException, and reading
        /// before Initiallize throws NullReferenceException.
        /// </summary>
        public WeaponData this[WeaponName name]
        {
            get
            {
                return _WeaponData[name];
            }
        }

        /// <summary>
        /// Armour lookup; the entries come from ArmourData.List, captured at Initiallize.
        /// </summary>
        public ArmourData this[ArmourName name]
        {
            get
            {
                return _ArmourData[name];
            }
        }

        /// <summary>
        /// Food lookup, with the same missing-key and before-Initiallize behaviour as the weapon
        /// indexer.
        /// </summary>
        public FoodData this[FoodName name]
        {
            get
            {
                return _FoodData[name];
            }
        }

        /// <summary>
        /// Scroll lookup from the table filled by Initiallize.
        /// </summary>
        public ScrollData this[ScrollName name]
        {
            get
            {
                return _ScrollData[name];
            }
        }

        /// <summary>
        /// Wand lookup from the table filled by Initiallize.
        /// </summary>
        public WandData this[WandName name]
        {
            get
            {
                return _WandData[name];
            }
        }

        /// <summary>
        /// Ring lookup from the table filled by Initiallize.
        /// </summary>
        public RingData this[RingName name]
        {
            get
            {
                return _RingData[name];
            }
        }

        /// <summary>
        /// Amulet lookup from the table filled by Initiallize.
        /// </summary>
        public AmuletData this[AmuletName name]
        {
            get
            {
                return _AmuletData[name];
            }
        }

        /// <summary>
        /// Potion lookup; like the other indexers it returns the stored entry itself, not a copy.
        /// </summary>
        public PotionData this[PotionName name]
        {
            get
            {
                return _PotionData[name];
            }
        }
    }

    /// <summary>
    /// One row of the weapon table; rows can only be built inside this class, by List.
    /// </summary>
    public class WeaponData
    {
        /// <summary>
        /// These defaults hold for any property an entry leaves out: Rare 1, Hands Half, Material
        /// Steel, black colour and every flag false.
        /// </summary>
        private WeaponData()
        {
            Name = string.Empty;
            DiceNum = 0;
            DiceSide = 0;
            HitBase = 0;
            Weight = 0;
            Rare = 1;
            Value = 0;
            Hands = HandsInfo.Half;
            Color = ConsoleColor.Black;
            Material = Material.Steel;
            Stackable = false;
            Ammo = false;
            Throwable = false;
            RangedWeapon = false;
        }

        /// <summary>
        /// Setters are private, so the object initializers in List can set them but nothing outside
        /// can change an entry after it is built.
        /// </summary>
        public string Name { get; private set; }
        public int DiceNum { get; private set; }
        public int DiceSide { get; private set; }
        public int HitBase { get; private set; }
        public int Weight { get; private set; }
        public int Rare { get; private set; }
        public int Value { get; private set; }
        public HandsInfo Hands { get; private set; }
        public ConsoleColor Color { get; private set; }
        public Material Material { get; private set; }
        public bool Stackable { get; private set; }
        public bool Ammo { get; private set; }
        public bool Throwable { get; private set; }
        public bool RangedWeapon { get; private set; }

        /// <summary>
        /// Each read builds a new dictionary of new entries. Dictionary.Add throws
        /// ArgumentException if a WeaponName is added twice, so each name may appear once.
        /// </summary>
        public static Dictionary<WeaponName, WeaponData> List
        {
            get
            {
                var list = new Dictionary<WeaponName, WeaponData>();

                // Dagger sets both Stackable and Throwable; entries that omit a flag keep false
                // from the constructor.
                list.Add(WeaponName.Dagger, new WeaponData()
                {
                    Name = "dagger",
                    DiceNum = 1,
                    DiceSide = 4,
                    HitBase = 2,
                    Rare = 1,
                    Weight = 10,
                    Value = 4,
                    Hands = HandsInfo.OneHand,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel,
                    Stackable = true,
                    Throwable = true
                });

                // Matches the dagger except for colour and material; as Silver, it is never
                // changed by elemental damage.
                list.Add(WeaponName.SilverDagger, new WeaponData()
                {
                    Name = "silver dagger",
                    DiceNum = 1,
                    DiceSide = 4,
                    HitBase = 2,
                    Rare = 1,
                    Weight = 10,
                    Value = 4,
                    Hands = HandsInfo.OneHand,
                    Color = ConsoleColor.White,
                    Material = Material.Silver,
                    Stackable = true,
                    Throwable = true
                });

                // Sets no flags, so the knife is neither stackable nor throwable.
                list.Add(WeaponName.Knife, new WeaponData()
                {
                    Name = "knife",
                    DiceNum = 1,
                    DiceSide = 2,
                    HitBase = 0,
                    Rare = 1,
                    Weight = 5,
                    Value = 4,
                    Hands = HandsInfo.OneHand,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel
                });

                // Sets no flags and keeps the default Steel reaction to acid and water.
                list.Add(WeaponName.ShortSword, new WeaponData()
                {
                    Name = "short sword",
                    DiceNum = 1,
                    DiceSide = 6,
                    HitBase = 0,
                    Rare = 1,
                    Weight = 30,
                    Value = 10,
                    Hands = HandsInfo.OneHand,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel
                });

                // Same dice as the hand axe below, one-handed and lighter.
                list.Add(WeaponName.Saber, new WeaponData()
                {
                    Name = "saber",
                    DiceNum = 1,
                    DiceSide = 7,
                    HitBase = 0,
                    Rare = 1,
                    Weight = 20,
                    Value = 10,
                    Hands = HandsInfo.OneHand,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel
                });

                // Rare 50 and Value 75 set it well apart from the ordinary saber, whose other
                // numbers it shares.
                list.Add(WeaponName.SilverSaber, new WeaponData()
                {
                    Name = "silver saber",
                    DiceNum = 1,
                    DiceSide = 7,
                    HitBase = 0,
                    Rare = 50,
                    Weight = 40,
                    Value = 75,
                    Hands = HandsInfo.OneHand,
                    Color = ConsoleColor.White,
                    Material = Material.Silver
                });

                // HandsInfo.Half, the constructor default, is set here explicitly.
                list.Add(WeaponName.BroadSword, new WeaponData()
                {
                    Name = "broad sword",
                    DiceNum = 2,
                    DiceSide = 5,
                    HitBase = 0,
                    Rare = 3,
                    Weight = 70,
                    Value = 10,
                    Hands = HandsInfo.Half,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel
                });

                // Same dice as the broad sword, with different weight, rarity and value.
                list.Add(WeaponName.LongSword, new WeaponData()
                {
                    Name = "long sword",
                    DiceNum = 2,
                    DiceSide = 5,
                    HitBase = 0,
                    Rare = 1,
                    Weight = 40,
                    Value = 15,
                    Hands = HandsInfo.Half,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel
                });

                // Rare 100 is the highest rarity value in this table.
                list.Add(WeaponName.Katana, new WeaponData()
                {
                    Name = "katana",
                    DiceNum = 3,
                    DiceSide = 4,
                    HitBase = 1,
                    Rare = 100,
                    Weight = 40,
                    Value = 80,
                    Hands = HandsInfo.Half,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel
                });

                // Same dice as the long sword, with HitBase 2 instead of 0.
                list.Add(WeaponName.Scimitar, new WeaponData()
                {
                    Name = "scimitar",
                    DiceNum = 2,
                    DiceSide = 5,
                    HitBase = 2,
                    Rare = 3,
                    Weight = 40,
                    Value = 15,
                    Hands = HandsInfo.Half,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel
                });

                // One of the TwoHand entries; the negative HitBase is stored as given.
                list.Add(WeaponName.GreatSword, new WeaponData()
                {
                    Name = "great sword",
                    DiceNum = 3,
                    DiceSide = 6,
                    HitBase = -1,
                    Rare = 20,
                    Weight = 100,
                    Value = 50,
                    Hands = HandsInfo.TwoHand,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel
                });

                // Throwable but not Stackable, so each hand axe is a separate item.
                list.Add(WeaponName.HandAxe, new WeaponData()
                {
                    Name = "hand axe",
                    DiceNum = 1,
                    DiceSide = 7,
                    HitBase = 0,
                    Rare = 1,
                    Weight = 60,
                    Value = 8,
                    Hands = HandsInfo.Half,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel,
                    Throwable = true
                });

                // Silver material: throwable like the hand axe, but never changed by elemental
                // damage.
                list.Add(WeaponName.SilverAxe, new WeaponData()
                {
                    Name = "silver axe",
                    DiceNum = 1,
                    DiceSide = 7,
                    HitBase = 0,
                    Rare = 50,
                    Weight = 80,
                    Value = 100,
                    Hands = HandsInfo.Half,
                    Color = ConsoleColor.White,
                    Material = Material.Silver,
                    Throwable = true
                });

                // Gold material, so Damaged leaves it unchanged; Yellow is its display colour.
                list.Add(WeaponName.GoldenAxe, new WeaponData()
                {
                    Name = "golden axe",
                    DiceNum = 1,
                    DiceSide = 7,
                    HitBase = 0,
                    Rare = 50,
                    Weight = 100,
                    Value = 150,
                    Hands = HandsInfo.Half,
                    Color = ConsoleColor.Yellow,
                    Material = Material.Gold,
                    Throwable = true
                });

                // Two-handed, with more dice sides than most melee entries.
                list.Add(WeaponName.BattleAxe, new WeaponData()
                {
                    Name = "battle axe",
                    DiceNum = 2,
                    DiceSide = 8,
                    HitBase = 0,
                    Rare = 15,
                    Weight = 120,
                    Value = 40,
                    Hands = HandsInfo.TwoHand,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel
                });

                // Same dice as the short sword, with HandsInfo.Half instead of OneHand.
                list.Add(WeaponName.PickAxe, new WeaponData()
                {
                    Name = "pick axe",
                    DiceNum = 1,
                    DiceSide = 6,
                    HitBase = 0,
                    Rare = 5,
                    Weight = 100,
                    Value = 50,
                    Hands = HandsInfo.Half,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel
                });

                // A single die with 12 sides, the same DiceNum and DiceSide as the unicorn horn.
                list.Add(WeaponName.Mattock, new WeaponData()
                {
                    Name = "mattock",
                    DiceNum = 1,
                    DiceSide = 12,
                    HitBase = -1,
                    Rare = 7,
                    Weight = 120,
                    Value = 50,
                    Hands = HandsInfo.TwoHand,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel
                });

                // Wooden material, so fire makes it burnt and acid makes it corroded unless the
                // matching protection value is above zero.
                list.Add(WeaponName.Club, new WeaponData()
                {
                    Name = "club",
                    DiceNum = 1,
                    DiceSide = 5,
                    HitBase = 3,
                    Rare = 1,
                    Weight = 30,
                    Value = 3,
                    Hands = HandsInfo.OneHand,
                    Color = ConsoleColor.Gray,
                    Material = Material.Wooden,
                    Throwable = true
                });

                // HitBase -10 and Weight 300 are the extremes of this table; also Wooden, so it
                // burns and corrodes.
                list.Add(WeaponName.GiantClub, new WeaponData()
                {
                    Name = "giant club",
                    DiceNum = 2,
                    DiceSide = 20,
                    HitBase = -10,
                    Rare = 1,
                    Weight = 300,
                    Value = 3,
                    Hands = HandsInfo.TwoHand,
                    Color = ConsoleColor.Gray,
                    Material = Material.Wooden,
                });

                // One-handed with HitBase 3, the same HitBase as the club and dart.
                list.Add(WeaponName.Mace, new WeaponData()
                {
                    Name = "mace",
                    DiceNum = 2,
                    DiceSide = 4,
                    HitBase = 3,
                    Rare = 1,
                    Weight = 30,
                    Value = 5,
                    Hands = HandsInfo.OneHand,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel
                });

                // Negative HitBase on a one-handed entry.
                list.Add(WeaponName.MorningStar, new WeaponData()
                {
                    Name = "morning star",
                    DiceNum = 2,
                    DiceSide = 5,
                    HitBase = -1,
                    Rare = 5,
                    Weight = 120,
                    Value = 10,
                    Hands = HandsInfo.OneHand,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel
                });

                // One-handed, with more dice sides than the mace.
                list.Add(WeaponName.Flail, new WeaponData()
                {
                    Name = "flail",
                    DiceNum = 2,
                    DiceSide = 7,
                    HitBase = 2,
                    Rare = 1,
                    Weight = 15,
                    Value = 4,
                    Hands = HandsInfo.OneHand,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel
                });

                // Two-handed, with the same dice as the great sword.
                list.Add(WeaponName.WarHammer, new WeaponData()
                {
                    Name = "war hammer",
                    DiceNum = 3,
                    DiceSide = 6,
                    HitBase = 0,
                    Rare = 15,
                    Weight = 50,
                    Value = 5,
                    Hands = HandsInfo.TwoHand,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel
                });
                
                // Steel is set explicitly, so it rusts rather than burns.
                list.Add(WeaponName.Quarterstaff, new WeaponData()
                {
                    Name = "quarter staff",
                    DiceNum = 1,
                    DiceSide = 11,
                    HitBase = 0,
                    Rare = 3,
                    Weight = 40,
                    Value = 5,
                    Hands = HandsInfo.Half,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel
                });

                // Two-handed, with a HitBase of -2.
                list.Add(WeaponName.Glaive, new WeaponData()
                {
                    Name = "glaive",
                    DiceNum = 2,
                    DiceSide = 8,
                    HitBase = -2,
                    Rare = 5,
                    Weight = 75,
                    Value = 6,
                    Hands = HandsInfo.TwoHand,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel
                });

                // Two-handed, with the same dice count as the halberd-class entries below.
                list.Add(WeaponName.Halberd, new WeaponData()
                {
                    Name = "halberd",
                    DiceNum = 3,
                    DiceSide = 5,
                    HitBase = -2,
                    Rare = 15,
                    Weight = 120,
                    Value = 10,
                    Hands = HandsInfo.TwoHand,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel
                });

                // The entry's Name text is used as written.
                list.Add(WeaponName.Bardiche, new WeaponData()
                {
                    Name = "bardich",
                    DiceNum = 3,
                    DiceSide = 8,
                    HitBase = -3,
                    Rare = 20,
                    Weight = 150,
                    Value = 7,
                    Hands = HandsInfo.TwoHand,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel
                });

                // Throwable but not Stackable, unlike the javelin.
                list.Add(WeaponName.Spear, new WeaponData()
                {
                    Name = "spear",
                    DiceNum = 1,
                    DiceSide = 6,
                    HitBase = 2,
                    Rare = 1,
                    Weight = 30,
                    Value = 3,
                    Hands = HandsInfo.OneHand,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel,
                    Throwable = true
                });

                // The trailing comma in the initializer is allowed by C# and changes nothing.
                list.Add(WeaponName.Trident, new WeaponData()
                {
                    Name = "trident",
                    DiceNum = 1,
                    DiceSide = 8,
                    HitBase = 1,
                    Rare = 10,
                    Weight = 25,
                    Value = 8,
                    Hands = HandsInfo.Half,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel,
                });

                // Two-handed, with Rare 50.
                list.Add(WeaponName.Lance, new WeaponData()
                {
                    Name = "lance",
                    DiceNum = 3,
                    DiceSide = 8,
                    HitBase = -3,
                    Rare = 50,
                    Weight = 180,
                    Value = 10,
                    Hands = HandsInfo.TwoHand,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel
                });

                // HandsInfo.None, and both Stackable and Throwable, so javelins stack and can be
                // thrown.
                list.Add(WeaponName.Javelin, new WeaponData()
                {
                    Name = "javelin",
                    DiceNum = 1,
                    DiceSide = 10,
                    HitBase = 1,
                    Rare = 5,
                    Weight = 20,
                    Value = 3,
                    Hands = HandsInfo.None,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel,
                    Stackable = true,
                    Throwable = true
                });

                // Zero dice and RangedWeapon true; the damage numbers are carried by ammo entries.
                // Wooden, so it can burn or corrode.
                list.Add(WeaponName.Bow, new WeaponData()
                {
                    Name = "bow",
                    DiceNum = 0,
                    DiceSide = 0,
                    HitBase = 1,
                    Rare = 7,
                    Weight = 30,
                    Value = 60,
                    Hands = HandsInfo.TwoHand,
                    Color = ConsoleColor.Gray,
                    Material = Material.Wooden,
                    RangedWeapon = true
                });

                // Ammo and Stackable but not Throwable; Steel, so acid or water rust it.
                list.Add(WeaponName.Arrow, new WeaponData()
                {
                    Name = "arrow",
                    DiceNum = 1,
                    DiceSide = 4,
                    HitBase = 0,
                    Rare = 1,
                    Weight = 1,
                    Value = 2,
                    Hands = HandsInfo.None,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel,
                    Stackable = true,
                    Ammo = true
                });

                // Silver ammo, so elemental damage never changes it; the colour is set to Gray.
                list.Add(WeaponName.SilverArrow, new WeaponData()
                {
                    Name = "silver arrow",
                    DiceNum = 1,
                    DiceSide = 4,
                    HitBase = 0,
                    Rare = 10,
                    Weight = 2,
                    Value = 5,
                    Hands = HandsInfo.None,
                    Color = ConsoleColor.Gray,
                    Material = Material.Silver,
                    Stackable = true,
                    Ammo = true
                });

                // Ranged entry with zero dice like the bow, and Wooden material.
                list.Add(WeaponName.CrossBow, new WeaponData()
                {
                    Name = "crossbow",
                    DiceNum = 0,
                    DiceSide = 0,
                    HitBase = 2,
                    Rare = 10,
                    Weight = 5,
                    Value = 8,
                    Hands = HandsInfo.TwoHand,
                    Color = ConsoleColor.Gray,
                    Material = Material.Wooden,
                    RangedWeapon = true
                });

                // Ammo entry with the bolt's own dice and HitBase values.
                list.Add(WeaponName.Bolt, new WeaponData()
                {
                    Name = "crossbow bolt",
                    DiceNum = 1,
                    DiceSide = 6,
                    HitBase = 1,
                    Rare = 1,
                    Weight = 2,
                    Value = 3,
                    Hands = HandsInfo.None,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel,
                    Stackable = true,
                    Ammo = true
                });

                // The only Leather entry, so it burns and corrodes like wood or cloth; zero dice
                // and RangedWeapon true.
                list.Add(WeaponName.Sling, new WeaponData()
                {
                    Name = "sling",
                    DiceNum = 0,
                    DiceSide = 0,
                    HitBase = 6,
                    Rare = 1,
                    Weight = 3,
                    Value = 20,
                    Hands = HandsInfo.OneHand,
                    Color = ConsoleColor.Gray,
                    Material = Material.Leather,
                    RangedWeapon = true
                });

                // The only entry with Stackable, Throwable and Ammo all true; Stone material, so
                // no element changes it.
                list.Add(WeaponName.Stone, new WeaponData()
                {
                    Name = "stone",
                    DiceNum = 1,
                    DiceSide = 3,
                    HitBase = -3,
                    Rare = 1,
                    Weight = 1,
                    Value = 1,
                    Hands = HandsInfo.None,
                    Color = ConsoleColor.Gray,
                    Material = Material.Stone,
                    Stackable = true,
                    Throwable = true,
                    Ammo = true
                });

                // Throwable and stackable but not Ammo, with HitBase 3.
                list.Add(WeaponName.Dart, new WeaponData()
                {
                    Name = "dart",
                    DiceNum = 1,
                    DiceSide = 3,
                    HitBase = 3,
                    Rare = 1,
                    Weight = 1,
                    Value = 2,
                    Hands = HandsInfo.None,
                    Color = ConsoleColor.Gray,
                    Material = Material.Steel,
                    Stackable = true,
                    Throwable = true
                });

                // Bone material, so Damaged never changes it; two-handed with a single die of 12
                // sides.
                list.Add(WeaponName.UnicornHorn, new WeaponData()
                {
                    Name = "unicorn horn",
                    DiceNum = 1,
                    DiceSide = 12,
                    HitBase = 2,
                    Rare = 50,
                    Weight = 20,
                    Value = 100,
                    Hands = HandsInfo.TwoHand,
                    Color = ConsoleColor.White,
                    Material = Material.Bone
                });

                // The dictionary returned here is a fresh one each time; ItemData keeps the one it
                // receives at Initiallize.
                return list;
            }
        }
    }
}
