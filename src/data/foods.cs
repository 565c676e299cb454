/*
 * Holds the food catalogue as data, keyed by food kind. Each record gives calories, TakeTurn,
 * weight, the largest count MaxNum, display colour and material. The private constructor sets
 * defaults, including TakeTurn 1, MaxNum 1 and Meat. The static List getter builds a new
 * dictionary on every read, and object initializers override those defaults per entry. Because the
 * setters are private, the records can't be altered outside this class once returned.
 */
using System;
using System.Collections.Generic;

namespace MonoRogue
{
	public class FoodData
	{
		public string Name { get; private set; }
		public int Calorie { get; private set; }
		public int TakeTurn { get; private set; }
		public int Weight { get; private set; }
		public int MaxNum { get; private set; }
		public ConsoleColor Color { get; private set; }
		public Material Material { get; private set; }
		
		/// <summary>
		/// The defaults are chosen so entries can omit common values. Any entry without TakeTurn or
		/// MaxNum gets 1, and one without Material would count as Meat.
		/// </summary>
		private FoodData()
		{
		    Name = string.Empty;
		    Calorie = 0;
		    TakeTurn = 1;
		    Weight = 0;
		    MaxNum = 1;
		    Color = ConsoleColor.Black;
			Material = Material.Meat;
		}

		/// <summary>
		/// Each access allocates a new dictionary and new records. Adding the same FoodName twice
		/// would make Dictionary.Add throw.
		/// </summary>
		public static Dictionary<FoodName, FoodData> List {
			get {
				var d = new Dictionary<FoodName, FoodData>();

				// The two rations are the only entries with TakeTurn 3; all others keep or restate
				// 1.
				d.Add(FoodName.MeatRation, new FoodData() { Name = "meat ration" , Calorie = 5000, Material = Material.Meat, Color = ConsoleColor.DarkYellow, TakeTurn = 3, Weight = 80 });
				d.Add(FoodName.BreadRation, new FoodData() { Name = "bread ration", Calorie = 4400, Material = Material.Bread, Color = ConsoleColor.DarkYellow, TakeTurn = 3, Weight = 80 });
				d.Add(FoodName.Sausage, new FoodData() { Name = "sausage", Calorie = 900, Material = Material.Meat, Color = ConsoleColor.DarkYellow, Weight = 20 });
				d.Add(FoodName.Snozzcumber, new FoodData() { Name = "snozzcumber", Calorie = 1000, Material = Material.Vegetable, Color = ConsoleColor.DarkGreen, Weight = 20 });
				d.Add(FoodName.Banana, new FoodData() { Name = "banana", Calorie = 1000, Material = Material.Vegetable, Color = ConsoleColor.DarkYellow, Weight = 20 });
				d.Add(FoodName.Lemon, new FoodData() { Name = "lemon", Calorie = 1000, Material = Material.Vegetable, Color = ConsoleColor.DarkYellow, Weight = 20 });
				d.Add(FoodName.Apple, new FoodData() { Name = "apple", Calorie = 700, Material = Material.Vegetable, Color = ConsoleColor.Red, Weight = 20 });
				d.Add(FoodName.Orange, new FoodData() { Name = "orange", Calorie = 700, Material = Material.Vegetable, Color = ConsoleColor.Magenta, Weight = 20 });
				d.Add(FoodName.Pear, new FoodData() { Name = "pear", Calorie = 700, Material = Material.Vegetable, Color = ConsoleColor.DarkGreen, Weight = 20 });
				d.Add(FoodName.Apricot, new FoodData() { Name = "apricot", Calorie = 700, Material = Material.Vegetable, Color = ConsoleColor.DarkYellow, Weight = 15 });
				d.Add(FoodName.Rambutan, new FoodData() { Name = "rambutan", Calorie = 600, Material = Material.Vegetable, Color = ConsoleColor.DarkYellow, Weight = 10 });
				d.Add(FoodName.Lychee, new FoodData() { Name = "lychee", Calorie = 600, Material = Material.Vegetable, Color = ConsoleColor.DarkYellow, Weight = 10 });
				// Only strawberry (10), grape (12) and sultana (20) set MaxNum above the default
				// 1. These are also the three lightest entries, weighing 5, 2 and 1.
				d.Add(FoodName.Starwberry, new FoodData() { Name = "starwberry", Calorie = 200, Material = Material.Vegetable, Color = ConsoleColor.DarkYellow, MaxNum = 10, Weight = 5 });
				d.Add(FoodName.Grape, new FoodData() { Name = "grape", Calorie = 100, Material = Material.Vegetable, Color = ConsoleColor.DarkYellow, MaxNum = 12, Weight = 2 });
				d.Add(FoodName.Sultana, new FoodData() { Name = "sultana", Calorie = 70, Material = Material.Vegetable, Color = ConsoleColor.DarkYellow, Weight = 1, MaxNum = 20 });
				// TakeTurn 1 and MaxNum 1 here restate the constructor defaults and change
				// nothing.
				d.Add(FoodName.SlimeMold, new FoodData() { Name = "slime mold", Calorie = 1000, Material = Material.Vegetable, Color = ConsoleColor.DarkGreen, TakeTurn = 1, Weight = 20, MaxNum = 1 });
				// The processed foods run from royal jelly at 4000 calories down to choko at 600,
				// all with TakeTurn 1.
				d.Add(FoodName.RoyalJelly, new FoodData() { Name = "royal jelly", Calorie = 4000, Material = Material.ProcessedFood, Color = ConsoleColor.DarkYellow, TakeTurn = 1, Weight = 55 });
				d.Add(FoodName.Choko, new FoodData() { Name = "choko", Calorie = 600, Material = Material.ProcessedFood, Color = ConsoleColor.DarkYellow, TakeTurn = 1, Weight = 30 });
				d.Add(FoodName.Honeycomb, new FoodData() { Name = "honeycomb", Calorie = 2000, Material = Material.ProcessedFood, Color = ConsoleColor.DarkYellow, TakeTurn = 1, Weight = 40 });
				d.Add(FoodName.Pizza, new FoodData() { Name = "pizza", Calorie = 1500, Material = Material.ProcessedFood, Color = ConsoleColor.DarkYellow, TakeTurn = 1, Weight = 40 });
				d.Add(FoodName.Cheese, new FoodData() { Name = "cheese", Calorie = 1200, Material = Material.ProcessedFood, Color = ConsoleColor.DarkYellow, TakeTurn = 1, Weight = 40 });
				return d;
			}
		}
	}
}
