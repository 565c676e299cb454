/*
 * Reads single keys from the console without echoing them and turns numeric-keypad digits into the
 * letter keys h, j, k, l, y, u, b, n and s, so code that handles those letters also accepts the
 * keypad. Every other key is passed on exactly as read, and InputStr reads a whole line.
 */
using System;

namespace MonoRogue
{
	public class ConsoleInput : KeyInput
	{
		public ConsoleInput()
		{
		}
		
		public override ConsoleKeyInfo InputChar()
		{
			ConsoleKeyInfo inputkey = System.Console.ReadKey(true);
			// Shift, Control and Alt are read from the original key and copied onto the
			// substituted one, so NumPad1 with Shift held returns 'b' with the Shift flag set.
			bool flgS = ((inputkey.Modifiers & ConsoleModifiers.Shift) == ConsoleModifiers.Shift);
			bool flgC = ((inputkey.Modifiers & ConsoleModifiers.Control) == ConsoleModifiers.Control);
			bool flgA = ((inputkey.Modifiers & ConsoleModifiers.Alt) == ConsoleModifiers.Alt);
			switch (inputkey.Key)
			{
				case ConsoleKey.NumPad1:
					return new ConsoleKeyInfo('b', ConsoleKey.B, flgS, flgA, flgC);
				case ConsoleKey.NumPad2:
					return new ConsoleKeyInfo('j', ConsoleKey.J, flgS, flgA, flgC);
				case ConsoleKey.NumPad3:
					return new ConsoleKeyInfo('n', ConsoleKey.N, flgS, flgA, flgC);
				case ConsoleKey.NumPad4:
					return new ConsoleKeyInfo('h', ConsoleKey.H, flgS, flgA, flgC);
				case ConsoleKey.NumPad5:
					return new ConsoleKeyInfo('s', ConsoleKey.S, flgS, flgA, flgC);
				case ConsoleKey.NumPad6:
					return new ConsoleKeyInfo('l', ConsoleKey.L, flgS, flgA, flgC);
				case ConsoleKey.NumPad7:
					return new ConsoleKeyInfo('y', ConsoleKey.Y, flgS, flgA, flgC);
				case ConsoleKey.NumPad8:
					return new ConsoleKeyInfo('k', ConsoleKey.K, flgS, flgA, flgC);
				case ConsoleKey.NumPad9:
					return new ConsoleKeyInfo('u', ConsoleKey.U, flgS, flgA, flgC);
				default:
					return inputkey;
			}
		}
		
		public override string InputStr()
		{
			return System.Console.ReadLine();
		}
	}
}
