/*
 * Runs a single global game session on the console. Initiallize seeds the RNG, loads item data and
 * the score file, and stores the drawing and key-input back ends that the rest of the class
 * forwards to. NewGame asks for a name, builds the dungeon and player, then enters Run, which
 * repeatedly takes the worker with the earliest scheduled time from a sorted time table and lets
 * it act. Workers reschedule themselves through SetTurn. The game ends through GameQuit_Force,
 * normally after ShowGrave has scored, saved and listed the results.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace MonoRogue
{
	static class Game
	{
		/// <summary>
		/// Maps each worker's scheduled time (a double key) to the worker; the lowest key is the
		/// next to act, and keys must be unique.
		/// </summary>
		static SortedList _timeTable;
		static List<Worker> ObjList;

		public static ItemData ItemData;

		public static double CurrentTime { get; private set; }
		public static Dungeon CurrentDungeon { get; set; }
		public static Worker NextWorker { get; private set; }
		public static Player Player { get; private set; }

		static bool _isGameRunning = false;
		static DrawBase _draw;
		static KeyInput _keyinput;

		/// <summary>
		/// Must run before NewGame, since every other member relies on the lists, table and back
		/// ends set here. Casting TickCount to uint wraps a negative count instead of failing.
		/// </summary>
		public static void Initiallize(DrawBase draw, KeyInput keyinput)
		{
			Rand.Initialize((uint)Environment.TickCount);
			ItemData = new MonoRogue.ItemData();
			ItemData.Initiallize();
			ObjList = new List<Worker>();
			_timeTable = new SortedList();
			_draw = draw;
			_keyinput = keyinput;
			_isGameRunning = true;
			CurrentTime = 0;
			LoadScore();
		}

		static string playername="dis";
		public static SortedList Score;
		public static string CurrentScore;
		/// <summary>
		/// Rebuilds Score from Score.txt, one comma-separated line per entry. Any exception, such
		/// as a missing file, leaves Score empty without reporting anything.
		/// </summary>
		public static void LoadScore()
		{
			Score=new SortedList();
			try
			{
				Stream s=new FileStream("Score.txt",FileMode.Open);
				if(s!=null)
				{
					StreamReader sr=new StreamReader(s);
					string str;
					int i=0;
					while((str=sr.ReadLine())!=null)
					{
						i++;
						var temp=str.Split(',');
						// The key is the first field plus the line number, so equal scores still
						// get distinct keys. Join skips the first field and the last one, which is
						// the timestamp that saveScore appends.
						Score.Add(temp[0]+":"+i.ToString(),string.Join(",",temp,1,temp.Length-2));
					}
					sr.Close();
					s.Close();
				}
			}
			catch
			{
				
			}
		}

		public static void NewGame()
		{
			CharacterMake();
			CreateDungeon();
			Run();
		}

		static void CharacterMake()
		{
			SendMessage("Input your name. (under 16 character)", true);
			Console.WriteLine();
			Console.WriteLine();
			string input = string.Empty;
			// Repeats until the trimmed name is non-empty; longer names are cut to 16 characters.
			while (input.Trim() == string.Empty)
			{
				Console.SetCursorPosition(2, 3);
				Console.CursorVisible = true;
				input = Console.ReadLine().Trim();
				if (input.Length > 16)
				{
					input = input.Substring(0, 16);
				}
				Console.CursorVisible = false;
			}
			Console.Clear();
			playername = input;
		}

		static void CreateDungeon()
		{
			CurrentDungeon = new Dungeon();
			CurrentDungeon.CreateNewLevel();
			Level level = CurrentDungeon.CurrentLevel;
			var player = new Player(level, level.Floor(1,1), playername);
			Player = player;
			player.SetPlayer(CurrentDungeon.CurrentLevel.UpStair);
			// Moves the player to the front of the time table, so the player acts before anything
			// already scheduled.
			GetPlayerTurn();

			SendMessage("Welcome " + playername + "!", true);
            SendMessage("Get the Amulet of Yender and Escape from the Dungeon!" , true);
		}

		public static void Add(Worker worker)
		{
			ObjList.Add(worker);
		}

		/// <summary>
		/// Also drops any pending turn, so a removed worker is never picked by Run.
		/// </summary>
		public static void Remove(Worker worker)
		{
			ObjList.Remove(worker);
			if (_timeTable.ContainsValue(worker))
			{
				_timeTable.RemoveAt(_timeTable.IndexOfValue(worker));
			}
		}

		/// <summary>
		/// If the player is already first (index 0), or is not in the table, nothing changes.
		/// Otherwise the player is re-added 0.00001 before the earliest key; for example, a first
		/// key of 10.0 gives 9.99999.
		/// </summary>
		public static void GetPlayerTurn()
		{
			for (int i = 0; i < _timeTable.Count; i++)
			{
				if ((Worker)_timeTable.GetByIndex(i) == Player && i != 0)
				{
					_timeTable.RemoveAt(i);
					double nextTime = (double)_timeTable.GetKey(0) -  Math.Pow(0.1,5);
					_timeTable.Add(nextTime, Player);
					Player.NextTime = nextTime;
					return;
				}
			}
		}

		/// <summary>
		/// A negative delay, or a worker that already has a pending turn, is ignored. Colliding
		/// keys are nudged up by 0.00001 until free, e.g. 5.0 taken becomes 5.00001. The worker's
		/// NextTime keeps the un-nudged value, which is what Run later copies into CurrentTime.
		/// </summary>
		public static void SetTurn(double delay, Worker worker)
		{
			if (delay < 0)
			{
				return;
			}
			if (_timeTable.ContainsValue(worker))
			{
				return;
			}
			double nextTime = CurrentTime + delay;
			worker.NextTime = nextTime;
			while (_timeTable.ContainsKey(nextTime))
			{
				nextTime +=  Math.Pow(0.1,5);
			}
			_timeTable.Add(nextTime, worker);
		}

		public static void Run()
		{
			while (_isGameRunning)
			{
                
                // Assumes the table is never empty while the game runs; GetByIndex(0) on an empty
                // table throws.
                Worker nextWorker = (Worker)_timeTable.GetByIndex(0);
                NextWorker = nextWorker;
                CurrentTime = nextWorker.NextTime;
                // The entry is removed before DoAction, so the worker can call SetTurn again
                // without being rejected as already scheduled.
                _timeTable.RemoveAt(0);
                ShowMessage();
				nextWorker.DoAction();
                
			}
		}

		public static void DrawArrowTrace(List<Floor> list)
		{
            _draw.DrawArrowTrace(list);
		}

		public static void DrawStatus(string str)
		{
			_draw.DrawStatus(str);
		}
		public static void DrawStatus(string str, int w, int h, ConsoleColor color)
		{
			_draw.DrawStatus(str, w, h, color);
		}

		public static void ClearMessage()
		{
			_draw.ClearMessage();
		}

		public static void NormalDraw()
		{
            Player.DrawStatus();
			_draw.NormalDraw(CurrentDungeon.CurrentLevel);
		}

		public static void FullDraw()
		{
            Player.DrawStatus();
            _draw.Clear();
            _draw.FullDraw(CurrentDungeon.CurrentLevel);
		}
		public static void DebugFullDraw()
		{
            _draw.DebugFullDraw(CurrentDungeon.CurrentLevel);
		}

		public static void SendMessage(string str)
		{
			SendMessage(str,true);
		}

		public static void SendMessage(string str, bool immediate)
		{
            // Pads the message with spaces to Level.Width - 2, so it overwrites any longer text
            // left on the message line.
            for (; str.Length < Level.Width -2 ; str += " ") ;
			_draw.SendMessage(str, immediate);
		}

		public static void ShowMessage()
		{
			_draw.ShowMessage();
		}

        public static void ShowPlayerMessage()
        {
            _draw.ShowPlayerMessage();
        }

		public static void ShowList(List<string> list)
		{
			_draw.ShowList(list);
		}

		public static ConsoleKeyInfo InputChar()
		{
			return _keyinput.InputChar();
		}

		public static string InputStr()
		{
			return _keyinput.InputStr();
		}		

		public static void GameQuit_Force()
		{
			_isGameRunning = false;
		}

		public static void GameQuit()
		{
			SendMessage("Really Quit the Game ? (Y/n)");
			var key = InputChar();
			// Only Shift+Y counts as yes; plain y or any other key returns to the game.
			if (key.Key == ConsoleKey.Y && key.Modifiers == ConsoleModifiers.Shift)
			{
				ShowGrave("Quit the Game at " + CurrentDungeon.CurrentLevel.Depth + "F");
				GameQuit_Force();
			}
		}

		public static void ShowWinMessage()
        {
            SendMessage("You escaped with Amulet of Yender! \n");
            ShowGrave("win the game");
            GameQuit_Force();
        }

		public static void ShowGrave(string deathreason)
		{
            // The score is experience times gold, multiplied by 1000 while the amulet is held;
            // zero gold gives zero.
            long score = (long)Player.Status[CreatureStatus.Experience] * Player.Gold;
            if (Player.HasAmuletofYender)score *= 1000;
            int level = (int)Player.Status[CreatureStatus.Level];
            var playerinf=Player.Name + " Level"+level+" " + Player.ClassName ;
			var list = new List<string>();
			list.Add("                        --------------                                    \n");
			list.Add("                       /              \\                                  \n");
			list.Add("                      /    R E S T     \\                                 \n");
			list.Add("                     /                  \\                                \n");
			list.Add("                    /        I N         \\                               \n");
			list.Add("                   /                      \\                              \n");
			list.Add("                  /       P E A C E        \\                             \n");
			list.Add("                 /                          \\                            \n");
			list.Add("                /                            \\                           \n");
			list.Add("                |                            |                            \n");
			list.Add(messageInGrave("     "+playerinf+" "));
			list.Add(messageInGrave(" "));
			list.Add(messageInGrave("     Score : " + score));
            list.Add(messageInGrave(" "));
			list.Add(messageInGrave("    " + deathreason));
			list.Add(messageInGrave(" "));
            list.Add(messageInGrave(" "));
            list.Add(messageInGrave(" "));
			list.Add("                |                            |                            \n");
			list.Add("               *|  *  *  *  *  *  *  *  *    |*                           \n");
			list.Add("      _________)/\\_//(\\/(/\\)/(\\//)\\//\\(//\\)/|_)_______             \n");
			list.Add("                                                                          \n");
            
            // The score is saved before the tombstone is drawn, so it is recorded even though the
            // display then waits for a key.
            saveScore(score, playerinf + " " + deathreason);

			ShowList(list);
            InputChar();

            showScrore();
		}

        private static void showScrore()
        {
            _draw.Clear();

            var list = new List<string>();

            // Score is sorted ascending, so walking p from the end lists the highest first. Rows
            // past Level.Height are skipped unless they are the entry just added, which is marked
            // with a star.
            for (int i = 0; i < Score.Count; i++)
            {
                int p = Score.Count -i-1;
                string star = "   ";
                if (Score.GetKey(p).ToString() == CurrentScore)
                {
                    star = " * ";
                }
                if (i > Level.Height && star == "   ")
                    continue;
                list.Add(star + (i + 1).ToString("d3") + " : " + Score.GetKey(p).ToString().Split(':')[0] + " : " + Score.GetByIndex(p));
            }
            ShowList(list);
            InputChar();
        } 

        static void  saveScore(long  score,string str)
        {
            // Padding to 16 digits makes string order match numeric order in the sorted list, e.g.
            // 42 becomes 0000000000000042.
            CurrentScore=score.ToString("d16") + ":" + DateTime.Now;
            Score.Add(CurrentScore,str);

            Stream s = new FileStream("Score.txt", FileMode.Create);
            if (s != null)
            {
                StreamWriter sw = new StreamWriter(s);
                for (int i = 0; i < Score.Count; i++)
                {
                    // Each line is written as score, description, then a timestamp field that
                    // LoadScore discards. FileMode.Create rewrites the whole file from the
                    // in-memory list.
                    sw.WriteLine(Score.GetKey(i).ToString().Split(':')[0] + "," + Score.GetByIndex(i)+","+DateTime.Now+DateTime.Now.Ticks);
                }
                sw.Close();
                s.Close();
            }
        }

		/// <summary>
		/// Pads the text to 45 characters after the left border, then adds the right border, so
		/// lines shorter than the tombstone width line up. Longer text is not cut.
		/// </summary>
		static string messageInGrave(string str)
		{
			string ret = "                |";
			ret += str;
			while (ret.Length < 45)
			{
				ret += " ";
			}
			ret += "|                           \n";
			return ret;
		}
	}
}
