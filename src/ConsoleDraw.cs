/*
 * Renders a Level to the system console and runs a message line above it. The screen grid is
 * Level.Width + 2 columns by Level.Height + 5 rows. Rows 0 and 1 hold messages, map cell (x, y)
 * sits at column x + 2 and row y + 2, and status text starts at row Level.Height + 2. _DrawnList
 * remembers what each screen cell last showed, so NormalDraw skips unchanged cells. ShowList and
 * DrawArrowTrace tag the cells they overwrite so that NormalDraw writes over them. Messages pass
 * through the inherited queue, and ShowMessage can block on a key press.
 */
using System;
using System.Collections.Generic;

namespace MonoRogue
{
    class ConsoleDraw : DrawBase
    {
        /// <summary>
        /// Indexed row by row as (Level.Width + 2) * row + column; with a width of 10, screen cell
        /// (3, 5) is entry 12 * 5 + 3 = 63.
        /// </summary>
        private List<DrawInfo> _DrawnList;

        public ConsoleDraw()
        {
        }

        /// <summary>
        /// Runs from the DrawBase constructor. The cache gets one entry per screen cell because the
        /// draw methods index it directly by screen position.
        /// </summary>
        public override void Initiallize()
        {
            Console.Clear();
            Console.SetWindowPosition(0, 0);
            Console.SetWindowSize(Level.Width + 2, Level.Height + 5);
            Console.CursorVisible = false;
            Console.Title = "MonoRogue";

            _DrawnList = new List<DrawInfo>();

            for (int i = 0; i < (Level.Width + 2) * (Level.Height + 5); i++)
                _DrawnList.Add(new DrawInfo());
        }
        /// <summary>
        /// Sizes the window the same way as Initiallize. The fresh cache means NormalDraw compares
        /// floors against new DrawInfo entries instead of against what was last written.
        /// </summary>
        public override void Clear()
        {
            Console.Clear();
            Console.SetWindowSize(Level.Width + 2, Level.Height + 5);
            Console.CursorVisible = false;

            _DrawnList = new List<DrawInfo>();

            for (int i = 0; i < (Level.Width + 2) * (Level.Height + 5); i++)
                _DrawnList.Add(new DrawInfo());
        }
        public override void NormalDraw(Level level)
        {
            Console.SetCursorPosition(0, 1);

            Console.ForegroundColor = ConsoleColor.Black;
            Console.BackgroundColor = ConsoleColor.Black;

            for (int j = 0; j < Level.Height + 4; j++)
            {
                //左右
                for (int i = 0; i < Level.Width + 2; i++)
                {
                    // Cells tagged with TileNum -99 by ShowList or DrawArrowTrace are handled at
                    // their raw screen position (i, j), even outside the map. An underscore is
                    // written in the tagged colors and the entry is reset, so this happens only
                    // once per tag.
                    if (_DrawnList[(Level.Width + 2) * j + i].TileNum == -99)
                    {
                        Console.SetCursorPosition(i, j);

                        Console.ForegroundColor = _DrawnList[(Level.Width + 2) * j + i].FGColor;
                        Console.BackgroundColor = _DrawnList[(Level.Width + 2) * j + i].BGColor;

                        Console.Write('_');

                        _DrawnList[(Level.Width + 2) * j + i] = new DrawInfo();
                    }
                    else
                    {
                        // Any other position counts as map cell (i, j). The loops also reach
                        // Level.Height + 4 rows and Level.Width + 2 columns, but beyond the map
                        // only tagged cells are written.
                        if (j >= Level.Height || i >= Level.Width)
                            continue;

                        Floor floor = level.Floor(i, j);

                        DrawInfo info_drawnlist = _DrawnList[(Level.Width + 2) * (j + 2) + (i + 2)];
                        //console_文字クリア
                        if (_DrawnList[(Level.Width + 2) * (j + 2) + (i + 2)].FGColor != ConsoleColor.Black && !floor.IsDetected && !floor.IsSeen && !floor.IsLighten && !floor.IsChecked)
                        {
                            // A cell with no visibility flag that still shows a non-black glyph is
                            // blanked.
                            Console.SetCursorPosition(i + 2, j + 2);
                            Console.ForegroundColor = ConsoleColor.Black;
                            Console.Write('_');

                            _DrawnList[(Level.Width + 2) * (j + 2) + (i + 2)] = new DrawInfo();
                        }
                        else if (floor.IsChecked || floor.IsDetected)
                        {
                            // A remembered but unseen cell is drawn once in DarkCyan; a DarkCyan
                            // cache entry means this was already done, so the write is skipped.
                            if (!floor.IsSeen && info_drawnlist.FGColor != ConsoleColor.DarkCyan)
                            {
                                Console.SetCursorPosition(i + 2, j + 2);

                                Console.ForegroundColor = ConsoleColor.DarkCyan;
                                Console.BackgroundColor = floor.CurrentDraw.DrawInfo.BGColor;

                                _DrawnList[(Level.Width + 2) * (j + 2) + (i + 2)] = new DrawInfo(floor.CurrentDraw.DrawInfo.ConsoleChar,
                                    Console.ForegroundColor, Console.BackgroundColor,floor.CurrentDraw.DrawInfo.TileNum);

                                Console.Write(floor.CurrentDraw.DrawInfo.ConsoleChar);
                            }
                            else if (floor.IsSeen)
                            {
                                //console_内容変更
                                if (floor.CurrentDraw.DrawInfo.FGColor != info_drawnlist.FGColor ||
                                    floor.CurrentDraw.DrawInfo.BGColor != info_drawnlist.BGColor ||
                                    floor.CurrentDraw.DrawInfo.ConsoleChar != info_drawnlist.ConsoleChar)
                                {
                                    // A visible cell is rewritten only when its glyph or colors
                                    // differ from the cache. The foreground written is the bitwise
                                    // OR of the character's foreground and the terrain's
                                    // background.
                                    Console.SetCursorPosition(i + 2, j + 2);

                                    Console.ForegroundColor = floor.CurrentDraw.DrawInfo.FGColor | floor.Terrain.DrawInfo.BGColor;
                                    Console.BackgroundColor = floor.CurrentDraw.DrawInfo.BGColor;


                                    _DrawnList[(Level.Width + 2) * (j + 2) + (i + 2)] = new DrawInfo(floor.CurrentDraw.DrawInfo.ConsoleChar,
                                        Console.ForegroundColor, Console.BackgroundColor,floor.CurrentDraw.DrawInfo.TileNum);

                                    Console.Write(floor.CurrentDraw.DrawInfo.ConsoleChar);
                                }
                            }
                        }
                    }
                }
            }

            Console.SetCursorPosition(0, 0);
        }
        /// <summary>
        /// Redraws everything from the Level without reading or updating _DrawnList. Checked or
        /// detected cells show their current glyph, in DarkCyan while unseen, and every other map
        /// cell becomes a space.
        /// </summary>
        public override void FullDraw(Level level)
        {
            Console.Title = "MonoRogue";
            Console.SetCursorPosition(0, 0);

            string str = string.Empty;

            for (int i = 0; i < Level.Width + 2; i++)
                str += " ";

            Console.ForegroundColor = ConsoleColor.Black;
            Console.BackgroundColor = ConsoleColor.Black;
            Console.Write(str + "\n" + str);

            for (int j = 0; j < Level.Height; j++)
            {
                Console.SetCursorPosition(0, j + 2);

                Console.ForegroundColor = ConsoleColor.Black;
                Console.BackgroundColor = ConsoleColor.Black;
                Console.Write("  ");

                for (int i = 0; i < Level.Width; i++)
                {
                    Floor floor = level.Floor(i, j);

                    if (floor.IsDetected || floor.IsChecked)
                    {
                        Console.SetCursorPosition(i + 2, j + 2);

                        Console.ForegroundColor = floor.CurrentDraw.DrawInfo.FGColor | floor.Terrain.DrawInfo.BGColor;
                        Console.BackgroundColor = floor.CurrentDraw.DrawInfo.BGColor;

                        if (!floor.IsSeen)
                            Console.ForegroundColor = ConsoleColor.DarkCyan;

                        Console.Write(floor.CurrentDraw.DrawInfo.ConsoleChar);
                    }
                    else
                    {
                        Console.SetCursorPosition(i + 2, j + 2);

                        Console.ForegroundColor = ConsoleColor.DarkCyan;
                        Console.BackgroundColor = ConsoleColor.Black;

                        Console.Write(" ");
                    }
                }
            }

            Console.SetCursorPosition(0, Level.Height + 2);

            Console.ForegroundColor = ConsoleColor.Black;
            Console.BackgroundColor = ConsoleColor.Black;
            Console.Write(str + "\n");
        }
        /// <summary>
        /// Draws every map cell whatever its flags, using the top character's glyph with
        /// CurrentDraw's colors; the cache is left untouched.
        /// </summary>
        public override void DebugFullDraw(Level level)
        {
            Console.Title = "MonoRogue";
            Console.SetCursorPosition(0, 0);

            string str = string.Empty;

            for (int i = 0; i < Level.Width; i++)
                str += " ";

            Console.ForegroundColor = ConsoleColor.Black;
            Console.BackgroundColor = ConsoleColor.Black;
            Console.Write(str + "\n" + str);

            for (int j = 0; j < Level.Height; j++)
            {
                Console.SetCursorPosition(0, j + 2);

                Console.ForegroundColor = ConsoleColor.Black;
                Console.BackgroundColor = ConsoleColor.Black;
                Console.Write("  ");

                for (int i = 0; i < Level.Width; i++)
                {
                    Floor floor = level.Floor(i, j);

                    Console.SetCursorPosition(i + 2, j + 2);

                    Console.ForegroundColor = floor.CurrentDraw.DrawInfo.FGColor;
                    Console.BackgroundColor = floor.CurrentDraw.DrawInfo.BGColor;

                    Console.Write(floor.TopCharacter.DrawInfo.ConsoleChar);
                }
            }
        }
        /// <summary>
        /// Queues the lines of str in order after dropping trailing blank ones, and only the last
        /// kept line is trimmed. For "Hit!\n \n" the two trailing lines trim to empty, list_count
        /// falls from 3 to 1, and only "Hit!" is queued. All-blank text queues nothing.
        /// </summary>
        public override void SendMessage(string str, bool immediate)
        {
            string[] Messages = str.Split('\n');

            int list_count = Messages.Length;

            if (list_count < 1)
                return;

            while ((Messages[list_count - 1] = Messages[list_count - 1].Trim()) == string.Empty)
            {
                --list_count;
                if (list_count < 1)
                    return;
            }

            for (int i = 0; i < list_count; ++i)
                this.MessageQueue.Enqueue(Messages[i]);

            if (immediate)
                ShowMessage();
        }
        public override void ShowMessage()
        {
            ShowMessage(false);
        }
        public override void ShowPlayerMessage()
        {
            ShowMessage(true);
        }

        /// <summary>
        /// Shows the oldest message on row 0, then calls itself again through ShowMessage() while
        /// messages remain, so every later message follows the non-player rules.
        /// </summary>
        private void ShowMessage(bool isPlayer)
        {
            if (this.MessageQueue.Count == 0)
                return;

            string Message = this.MessageQueue.Dequeue();

            Console.SetCursorPosition(0, 0);

            Console.ForegroundColor = ConsoleColor.White;
            Console.BackgroundColor = ConsoleColor.Black;

            // Off the player path, " -more-" is added when messages remain or the next worker is
            // not the player; on the player path, only remaining messages add it. With two queued
            // player messages, the first gets " -more-" and waits, and the second follows on the
            // non-player path.
            if (MessageQueue.Count != 0 || Game.NextWorker != Game.Player)
            {
                if (!isPlayer)
                {
                    Message += " -more-";
                }
            }

            if (MessageQueue.Count != 0)
            {
                if (isPlayer)
                    Message += " -more-";
            }

            // Row 0 is blanked first so that a shorter message leaves no tail of the previous one.
            for (int i = 0; i < Level.Width; i++)
                Console.Write(" ");//line clear

            Console.SetCursorPosition(0, 0);
            Console.Write(Message);

            // Waits for a key whenever the final text ends with the suffix, including a message
            // that already ended with it.
            if (Message.EndsWith(" -more-"))
                Game.InputChar();

            if (MessageQueue.Count != 0)
                ShowMessage();
        }
        /// <summary>
        /// Blanks both message rows; the queue and the cache are left untouched.
        /// </summary>
        public override void ClearMessage()
        {
            Console.SetCursorPosition(0, 0);

            String str = string.Empty;

            for (int i = 0; i < Level.Width; i++)
                str += " ";

            Console.ForegroundColor = ConsoleColor.Black;
            Console.BackgroundColor = ConsoleColor.Black;
            Console.Write(str + "\n" + str);
        }
        /// <summary>
        /// Output starts at row Level.Height + 2 and is cut to twice the map width; with a width of
        /// 10, a 25-character string becomes 20 characters.
        /// </summary>
        public override void DrawStatus(string str)
        {
            if (str.Length > Level.Width * 2)
                str = str.Remove(Level.Width * 2);

            Console.ForegroundColor = ConsoleColor.White;
            Console.BackgroundColor = ConsoleColor.Black;

            Console.SetCursorPosition(0, Level.Height + 2);
            Console.Write(str);

            Console.CursorVisible = false;
        }
        /// <summary>
        /// Writes at column w and row h with no length limit and no cache tag.
        /// </summary>
        public override void DrawStatus(string str, int w, int h, ConsoleColor color)
        {
            Console.ForegroundColor = color;
            Console.BackgroundColor = ConsoleColor.Black;
            Console.SetCursorPosition(w, h);
            Console.Write(str);

            Console.CursorVisible = false;
        }

        /// <summary>
        /// Writes lines from row 1 downward and tags the cells they cover with TileNum -99, so the
        /// next NormalDraw writes over them. Lines from row Level.Height + 3 onward are written but
        /// not tagged.
        /// </summary>
        public override void ShowList(List<string> list)
        {
            Console.ForegroundColor = ConsoleColor.White;
            Console.BackgroundColor = ConsoleColor.Black;

            for (int i = 0; i < list.Count; i++)
            {
                Console.SetCursorPosition(0, i + 1);
                Console.Write(list[i]);

                if (i < Level.Height + 2)
                    for (int j = 0; j < list[i].Length; j++)
                        _DrawnList[(Level.Width + 2) * (i + 1) + j] = new DrawInfo('_', ConsoleColor.Black, ConsoleColor.Black,-99);
            }

            Console.SetCursorPosition(0, 0);

            // The first Level.Width cells of row 0 are tagged as well.
            for (int i = 0; i < Level.Width; i++)
                _DrawnList[i] = new DrawInfo('_', ConsoleColor.Black, ConsoleColor.Black,-99);
        }
        /// <summary>
        /// Draws '*' along a path: the last floor is drawn on red even if unseen, and earlier
        /// floors only when seen. Each drawn cell is tagged like ShowList's cells, and a null list
        /// draws nothing.
        /// </summary>
        public override void DrawArrowTrace(List<Floor> list)
        {
            if (list == null)
                return;

            foreach (Floor current in list)
            {
                Console.ForegroundColor = ConsoleColor.White;
                Console.BackgroundColor = ConsoleColor.Black;

                if (current == list[list.Count - 1])
                    Console.BackgroundColor = ConsoleColor.Red;

                if ((!current.IsSeen) && (current != list[list.Count - 1]))
                    continue;

                Console.SetCursorPosition(current.X + 2, current.Y + 2);
                Console.Write('*');

                _DrawnList[(Level.Width + 2) * (current.Y + 2) + current.X + 2] = new DrawInfo('_', ConsoleColor.Black, ConsoleColor.Black,-99);
            }
        }

    }
}
