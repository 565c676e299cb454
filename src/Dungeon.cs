/*
 * Holds the ordered list of levels, creates them on demand and moves creatures between them. Going
 * below the last level creates the next one first. CurrentLevel changes in DownStair, UpStair, a
 * player's Fall, and the first CreateNewLevel. Each transfer takes the creature off its old floor,
 * sets its CurrentLevel, places it, and redraws through Game.
 */
using System;
using System.Collections.Generic;

namespace MonoRogue
{
    public class Dungeon : Worker
    {
        public List<Level> LevelList;

        public Dungeon()
        {
            Initiallize();
        }

        public Level CurrentLevel
        {
            get;
            private set;
        }
        public int CurrentLevelNum
        {
            get
            {
                return LevelList.IndexOf(CurrentLevel);
            }
        }

        public override void DoAction() { }

        public override void Initiallize()
        {
            LevelList = new List<Level>();
        }

        /// <summary>
        /// Removes the creature from every current floor where it is on top, then tries up to 100
        /// random positions on the next level. A position qualifies when no monster or player is on
        /// top and the terrain does not block line of sight; if every try fails, the creature is
        /// not placed. Only a falling player moves CurrentLevel and triggers a full redraw.
        /// </summary>
        public void Fall(Creature creature)
        {
            if (LevelList.IndexOf(CurrentLevel) + 1 >= LevelList.Count)
                CreateNewLevel();

            foreach (List<Floor> list in CurrentLevel.FloorList)
                foreach (Floor floor in list)
                    if (floor.TopCharacter == creature)
                        floor.Remove(creature);

            Level nextLevel = LevelList[LevelList.IndexOf(CurrentLevel) + 1];
            creature.CurrentLevel = nextLevel;

            for (int i = 0; i < 100; i++)
            {
                int x = Rand.Dice(Level.Width - 2);
                int y = Rand.Dice(Level.Height - 2);

                Floor floor = nextLevel.Floor(x, y);

                if ((floor.TopCharacter.Type != CharacterType.Monster) &&
                    (floor.TopCharacter.Type != CharacterType.Player) &&
                    (!floor.Terrain.Los_Block))
                {
                    floor.Add(creature);
                    creature.SetPosition();

                    break;
                }
            }

            if (creature == Game.Player)
            {
                CurrentLevel = nextLevel;
                Game.FullDraw();
            }
            else if (Game.Player != null)
                Game.NormalDraw();
        }
        /// <summary>
        /// Moves the player one level down onto that level's up staircase, creating the level first
        /// when standing on the last one.
        /// </summary>
        public void DownStair(Player player)
        {
            if (LevelList.IndexOf(CurrentLevel) + 1 >= LevelList.Count)
                CreateNewLevel();

            CurrentLevel.Floor(player.X, player.Y).Remove(player);

            CurrentLevel = LevelList[LevelList.IndexOf(CurrentLevel) + 1];
            player.CurrentLevel = CurrentLevel;

            player.SetPlayer(CurrentLevel.UpStair);

            Game.GetPlayerTurn();

            Game.FullDraw();
        }
        public void UpStair(Player player)
        {
            // On the first level, going up means leaving the game after confirmation: a win with
            // the amulet, a grave without it. Declining keeps the player in place.
            if (LevelList.IndexOf(CurrentLevel) == 0)
            {
                if (player.AskYesNo("Really Escape From the Dungeon ? "))
                {
                    if (player.HasAmuletofYender)
                        Game.ShowWinMessage();
                    else
                        Game.ShowGrave("escaped with no amulet.");

                    Game.GameQuit_Force();
                }
                return;
            }

            CurrentLevel.Floor(player.X, player.Y).Remove(player);

            CurrentLevel = LevelList[LevelList.IndexOf(CurrentLevel) - 1];
            player.CurrentLevel = CurrentLevel;
            player.SetPlayer(CurrentLevel.DownStair);

            Game.GetPlayerTurn();

            Game.FullDraw();
        }

        /// <summary>
        /// The new level is numbered one past the current count, so depths start at 1. After
        /// adding, a count of 1, 4, 7 and so on gets regular food, and the 27th level gets the
        /// amulet.
        /// </summary>
        public void CreateNewLevel()
        {
            Level newLevel = new RogueLevel(LevelList.Count + 1);

            LevelList.Add(newLevel);

            if (CurrentLevel == null)
                CurrentLevel = newLevel;

            newLevel.Initiallize();

            if (LevelList.Count % 3 == 1)
                newLevel.CreateRegularFood();

            if (LevelList.Count == 27)
                newLevel.CreateAmuletOfYender();
        }
    }
}
