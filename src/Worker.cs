/*
 * Gives every scheduled game object a base. Constructing any Worker registers it with Game and
 * sets NextTime to either a given time or Game.CurrentTime, and Dispose unregisters it. Character
 * adds a map position, an inventory, draw info and names, and NonCreature fills DoAction and
 * Initiallize with no-ops. DrawInfo holds a console glyph, its colours and a tile number.
 */
using System.Collections.Generic;
using System;

namespace MonoRogue
{
	public abstract class Worker
	{
		public abstract void Initiallize();
		public abstract void DoAction();
		public Worker(int time){
			// Registration happens in the base constructor, before any subclass constructor body
			// runs.
			Game.Add(this);
			NextTime = time;
		}
		public Worker(){
			Game.Add(this);
			NextTime = Game.CurrentTime;
		}
		public double NextTime{
			get;
			set;
		}
		public void Dispose()
		{
			Game.Remove(this);
		}
	}
	public abstract class Character : Worker
	{
		public List<Item> Inventory;
		public Character(int x, int y, DrawInfo drawinfo,CharacterType type){
			X = x;
			Y = y;
			Type = type;
			this.DrawInfo = drawinfo;
			Inventory = new List<Item>();
			InventoryMax = 0;
			// ShowName starts as the name of the CharacterType until a subclass sets it.
			ShowName = Type.ToString();
		}
		public int X{
			get;
			protected set;
		}
		public int Y{
			get;
			protected set;
		}
		public CharacterType Type{
			get;
			private set;
		}
		public DrawInfo DrawInfo{
			get;
			protected set;
		}
		public int InventoryMax{
			get;
			protected set;
		}
		public string Name{
			get;
			protected set;
		}
		public string ShowName{
			get;
			protected set;
		}
		
		/// <summary>
		/// Each read builds a new Position from the current X and Y, so the result is a snapshot
		/// that does not follow later moves.
		/// </summary>
		public Position P{
			get{
				return new Position(X,Y);	
			}
		}
		public virtual void Add(Item item){
			Inventory.Add(item);
		}
	}
	public abstract class NonCreature : Character
	{
		public NonCreature(int x,int y, DrawInfo drawinfo,CharacterType type):base(x,y,drawinfo,type){
		}
		public override void DoAction(){}
		public override void Initiallize(){}
	}
	public class DrawInfo
	{
		public DrawInfo(){
			ConsoleChar = '-';
			FGColor = ConsoleColor.Black;
			BGColor = ConsoleColor.Black;
			TileNum = 0;
		}
		public DrawInfo(char consoleChar, ConsoleColor fgColor, ConsoleColor bgColor, int tileNum)
		{
			ConsoleChar = consoleChar;
			FGColor = fgColor;
			BGColor = bgColor;
			TileNum = tileNum;
			// A dark gray foreground forces a white background, whatever bgColor was passed.
			if(fgColor == ConsoleColor.DarkGray)
				BGColor = ConsoleColor.White;
		}
		
		public char ConsoleChar{get;set;}
		public ConsoleColor FGColor{get;set;}
		public ConsoleColor BGColor{get;set;}
		public int TileNum{get;private set;}
	}
}
