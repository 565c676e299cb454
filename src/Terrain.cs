/*
 * Defines the map tile types. An abstract Terrain base uses virtual members to say what a tile
 * allows: entering, standing, stairs, opening, closing, searching and blocking sight. Its defaults
 * describe plain ground, and the subclasses for floor, stairs, doors and walls override only what
 * differs. Create turns a TerrainType into a new instance, and each instance owns its own
 * DrawInfo, so changing one tile's glyph or colours affects no other tile. Doors carry open and
 * hidden state, which updates their glyph, name and sight blocking together.
 */
using System;

namespace MonoRogue
{
    /// <summary>
    /// 地形の基礎クラス
    /// </summary>
    public abstract class Terrain
    {
        /// <summary>
        /// Subclasses pass a freshly made DrawInfo and their TerrainType; each subclass constructor
        /// sets ShowName.
        /// </summary>
        protected Terrain(DrawInfo drawinfo, TerrainType type)
        {
            this.DrawInfo = drawinfo;
            this.Type = type;
            return;
        }

        /// <summary>
        /// The defaults describe open ground: no stairs in either direction, it can be entered and
        /// stood on, and it cannot be opened or closed.
        /// </summary>
        public virtual bool GoDown()
        {
            return false;
        }

        public virtual bool GoUp()
        {
            return false;
        }

        public virtual bool StepIn()
        {
            return true;
        }

        public virtual bool Stand()
        {
            return true;
        }

        public virtual bool Open()
        {
            return false;
        }

        public virtual bool Close()
        {
            return false;
        }

        public virtual bool React(Creature creature)
        {
            return true;
        }

        /// <summary>
        /// By default there is nothing hidden to find; Door overrides this.
        /// </summary>
        public virtual bool Search(Player player)
        {
            return false;
        }

        public virtual bool Los_Block
        {
            get
            {
                return false;
            }
        }

        public DrawInfo DrawInfo
        {
            get;
            private set;
        }

        public TerrainType Type
        {
            get;
            protected set;
        }

        /// <summary>
        /// Not set by the base class. Every subclass constructor shown sets it, and Door changes it
        /// whenever its state changes.
        /// </summary>
        public string ShowName
        {
            get;
            protected set;
        }

        /// <summary>
        /// 指定地形で効果を受けている時に光らせる
        /// </summary>
        /// <param name="color">背景色</param>
        public void SetLight(ConsoleColor color)
        {
            // Changes only this tile's background, because each terrain owns its own DrawInfo
            // object.
            this.DrawInfo.BGColor = color;

            return;
        }

        /// <summary>
        /// 地形の生成
        /// </summary>
        /// <param name="type">地形タイプ</param>
        /// <returns>戻り値 地形です</returns>
        public static Terrain Create(TerrainType type)
        {
            Terrain terrain;

            // Door cases pass the opposite DoorType, and Initiallize maps DoorType.Vertical back
            // to Door_Horizon, so the door's resulting Type matches the requested type. Each door
            // is built closed, and it is hidden when Rand.Dice(255) exceeds 200.
            switch (type)
            {
                case TerrainType.NormalFloor:
                    terrain = new Dirt();
                    break;

                case TerrainType.UpStair:
                    terrain = new UpStair();
                    break;

                case TerrainType.DownStair:
                    terrain = new DownStair();
                    break;

                case TerrainType.Door_Vertical:
                    terrain = new Door(DoorType.Horizon, false, (200 < Rand.Dice(255)));
                    break;

                case TerrainType.Door_Horizon:
                    terrain = new Door(DoorType.Vertical, false, (200 < Rand.Dice(255)));
                    break;

                case TerrainType.Wall_Nodir:
                    terrain = new GraniteWall(WallChar.NODIR);
                    break;

                case TerrainType.Wall_Horizon:
                    terrain = new GraniteWall(WallChar.HORIZON);
                    break;

                case TerrainType.Wall_Vertical:
                    terrain = new GraniteWall(WallChar.VERTICAL);
                    break;

                // Any other type falls back to plain floor.
                default:
                    terrain = new Dirt();
                    break;
            }
            return terrain;
        }

        /// <summary>
        /// 指定地形がドアかどうかを判定するためのプロパティ
        /// </summary>
        public bool IsDoor
        {
            get
            {
                // Checks Type, so a hidden door disguised as a wall still counts as a door.
                if ((this.Type == TerrainType.Door_Horizon) || (this.Type == TerrainType.Door_Vertical))
                {
                    return true;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// 地がむき出しの地面です
    /// </summary>
    public class Dirt : Terrain
    {
        public Dirt()
            : base(new DrawInfo('.', ConsoleColor.White, ConsoleColor.Black, 0), TerrainType.NormalFloor)
        {
            this.ShowName = "floor";
            return;
        }
    }

    /// <summary>
    /// 上り階段
    /// </summary>
    public class UpStair : Terrain
    {
        public UpStair()
            : base(new DrawInfo('<', ConsoleColor.White, ConsoleColor.Black, 0), TerrainType.UpStair)
        {
            this.ShowName = "upstairs";
            return;
        }

        public override bool GoUp()
        {
            return true;
        }
    }

    /// <summary>
    /// 下階段
    /// </summary>
    public class DownStair : Terrain
    {
        public DownStair()
            : base(new DrawInfo('>', ConsoleColor.White, ConsoleColor.Black, 0), TerrainType.DownStair)
        {
            this.ShowName = "downstairs";
            return;
        }

        public override bool GoDown()
        {
            return true;
        }
    }

    /// <summary>
    /// 扉
    /// </summary>
    public class Door : Terrain
    {
        /// <summary>
        /// Builds a closed, visible door. Type starts as Door_Vertical, and Initiallize switches it
        /// to Door_Horizon for a vertical door.
        /// </summary>
        public Door(DoorType type)
            : base(new DrawInfo('+', ConsoleColor.DarkYellow, ConsoleColor.Black, 0), TerrainType.Door_Vertical)
        {
            this.Opened = false;

            Initiallize(type);

            this.ShowName = "closed door";

            return;
        }

        public Door(DoorType type, bool opened)
            : base(new DrawInfo('+', ConsoleColor.DarkYellow, ConsoleColor.Black, 0), TerrainType.Door_Vertical)
        {
            this.Opened = opened;
            
            if (opened)
            {
                this.DrawInfo.ConsoleChar = (char)type;
            }

            Initiallize(type);

            return;
        }

        public Door(DoorType type, bool opened, bool hidden)
            : base(new DrawInfo('+', ConsoleColor.DarkYellow, ConsoleColor.Black, 0), TerrainType.Door_Vertical)
        {
            this.Opened = opened;
            this.Hidden = hidden;

            if (opened)
            {
                this.DrawInfo.ConsoleChar = (char)type;
            }

            Initiallize(type);

            // Hidden overrides the glyph, colour and name that Initiallize chose, so the door
            // looks like a wall and is named as one until it is found.
            if (this.Hidden == true)
            {
                this.DrawInfo.FGColor = ConsoleColor.White;
                this.DrawInfo.ConsoleChar = '#';
                this.ShowName = "wall";
            }

            return;
        }

        public bool Opened { get; private set; }

        public bool Hidden { get; private set; }

        public DoorType Doortype { get; private set; }

        /// <summary>
        /// Sets Type, glyph and name from the door's direction and its Opened state. It ignores
        /// Hidden, so the constructor and Search apply or clear the disguise themselves. A closed
        /// door always ends with '+', whichever way it faces.
        /// </summary>
        private void Initiallize(DoorType type)
        {
            this.Doortype = type;

            if (type == DoorType.Vertical)
            {
                this.Type = TerrainType.Door_Horizon;
                this.DrawInfo.ConsoleChar = '|';
            }
            else
            {
                this.DrawInfo.ConsoleChar = '-';
            }

            if (this.Opened)
            {
                this.ShowName = "opened door";
            }
            else
            {
                this.DrawInfo.ConsoleChar = '+';
                this.ShowName = "closed door";
            }

            return;
        }

        /// <summary>
        /// Only an open door can be entered.
        /// </summary>
        public override bool StepIn()
        {
            return this.Opened;
        }

        /// <summary>
        /// Returns false and changes nothing when the door is already open or still hidden.
        /// Otherwise it uses the direction's char value as the open glyph.
        /// </summary>
        public override bool Open()
        {
            if (this.Opened || this.Hidden)
            {
                return false;
            }
            else
            {
                this.Opened = true;
                this.DrawInfo.ConsoleChar = (char)this.Doortype;
                this.ShowName = "opened door";
                return true;
            }
        }

        /// <summary>
        /// Mirror of Open: only an open, visible door closes, which restores '+'.
        /// </summary>
        public override bool Close()
        {
            if ((!this.Opened) || (this.Hidden))
            {
                return false;
            }
            else
            {
                this.Opened = false;
                this.DrawInfo.ConsoleChar = '+';
                this.ShowName = "closed door";
                return true;
            }
        }

        /// <summary>
        /// 隠し扉の探索処理
        /// 探索中のプレイヤーは発見しやすくなる
        /// </summary>
        /// <param name="player">探索するプレイヤー</param>
        /// <returns>発見したらtrue</returns>
        public override bool Search(Player player)
        {
            int bonus = 0;

            if (player.Searching == true)
            {
                bonus = 32;    // 探索中は32を加える
            }

            // Succeeds when Temp_Dex plus the bonus beats the roll. For example, Temp_Dex 16 while
            // searching gives 48, so any roll below 48 finds the door.
            if (player.Status[CreatureStatus.Temp_Dex] + bonus > Rand.Dice(128))
            {
                // Restores the door colour, then lets Initiallize reset the glyph and name before
                // clearing Hidden, which removes the wall disguise.
                this.DrawInfo.FGColor = ConsoleColor.DarkYellow;

                Initiallize(this.Doortype);

                this.Hidden = false;

                return true;
            }
            else
            {
                return false;
            }
        }

        public override bool Los_Block
        {
            get
            {
                // A closed or hidden door blocks sight; an open, visible one does not.
                return !Opened || Hidden;
            }
        }
    }

    /// <summary>
    /// 地形：壁
    /// </summary>
    public class Wall : Terrain
    {
        /// <summary>
        /// Every wall gets Type Wall_Nodir whatever its glyph, so code that checks Type sees only
        /// one wall kind. The glyph is the WallChar's char value.
        /// </summary>
        public Wall(WallChar wallchar, ConsoleColor fgcolor, int tilenum)
            : base(new DrawInfo((char)wallchar, fgcolor, ConsoleColor.Black, tilenum), TerrainType.Wall_Nodir)
        {
            this.ShowName = "wall";
            return;
        }

        /// <summary>
        /// A wall can never be entered, and it always blocks sight.
        /// </summary>
        public override bool StepIn()
        {
            return false;
        }

        public override bool Los_Block
        {
            get
            {
                return true;
            }
        }
    }

    /// <summary>
    /// 壁：石英で出来た壁
    /// </summary>
    public class QuartzWall : Wall
    {
        /// <summary>
        /// Differs from the other walls only in its dark grey colour.
        /// </summary>
        public QuartzWall(WallChar wallchar)
            : base(wallchar, ConsoleColor.DarkGray, 0)
        {
            return;
        }
    }

    /// <summary>
    /// 花崗岩（カコウガン）でできた壁
    /// </summary>
    public class GraniteWall : Wall
    {
        public GraniteWall(WallChar wallchar)
            : base(wallchar, ConsoleColor.White, 0)
        {
            return;
        }

        /// <summary>
        /// Returns the same value as Wall, so granite blocks sight like any wall.
        /// </summary>
        public override bool Los_Block
        {
            get
            {
                return true;
            }
        }
    }

    /// <summary>
    /// 破壊は不可能な壁
    /// </summary>
    public class IndestructibleWall : Wall
    {
        /// <summary>
        /// Same colour and behaviour as GraniteWall; only the class differs.
        /// </summary>
        public IndestructibleWall(WallChar wallchar)
            : base(wallchar, ConsoleColor.White, 0)
        {
            return;
        }
    }
}
