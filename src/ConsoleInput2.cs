/*
 * Gives the same KeyInput interface as ConsoleInput, but reads one character code at a time from
 * Console.Read instead of key presses, then rebuilds a ConsoleKeyInfo from each code through a
 * fixed table. Letters, digits and a few punctuation marks map to their ConsoleKey, and a few
 * control codes map to Escape, Enter, Control-Q and Control-R. Anything not in the table becomes a
 * space. Console.Read works on the buffered input stream, so a typed line reaches InputChar only
 * after Enter, and each later call returns the next character of that line.
 */
using System;

namespace MonoRogue
{
	public class ConsoleInput2 : KeyInput
	{
		public ConsoleInput2()
		{
		}
		
		/// <summary>
		/// Callers must look at Key and the Shift flag rather than KeyChar. Both 'a' (97) and 'A'
		/// (65) produce KeyChar 'A' and ConsoleKey.A and differ only in Shift, and Escape, Enter,
		/// Spacebar and the question mark all carry '?' as KeyChar.
		/// </summary>
		public override ConsoleKeyInfo InputChar()
		{
			// Console.Read returns -1 once the input stream has ended; that value has no case, so
			// it comes back as a space like every other unlisted code.
			int x = System.Console.Read();
			switch(x)
			{
				// Code 7 is the only code that yields Escape, and code 10 (line feed) is the only
				// one that yields Enter; a carriage return (13) has no case and falls to the
				// default.
				case 7:
					return new ConsoleKeyInfo('?', ConsoleKey.Escape, false, false, false);
				case 10:
					return new ConsoleKeyInfo('?', ConsoleKey.Enter, false, false, false);
				// Codes 17 and 18 set only the Control flag, giving Control-Q and Control-R with
				// an upper-case KeyChar.
				case 17:
					return new ConsoleKeyInfo('Q', ConsoleKey.Q, false, false, true);
				case 18:
					return new ConsoleKeyInfo('R', ConsoleKey.R, false, false, true);
				// A typed space comes back with '?' as KeyChar, while the default below uses ' ';
				// both share ConsoleKey.Spacebar.
				case 32:
					return new ConsoleKeyInfo('?', ConsoleKey.Spacebar, false, false, false);
				// Shifted punctuation reports the unshifted key with Shift set: '+' is OemPlus,
				// '<' is OemComma, '>' is OemPeriod and '?' is Oem2.
				case 43:
					return new ConsoleKeyInfo('+', ConsoleKey.OemPlus, true, false, false);
				case 44:
					return new ConsoleKeyInfo(',', ConsoleKey.OemComma, false, false, false);
				case 46:
					return new ConsoleKeyInfo('.', ConsoleKey.OemPeriod, false, false, false);
				// Digits 48 to 57 become D0 to D9 with no modifiers; no code in this table
				// produces a NumPad key.
				case 48:
					return new ConsoleKeyInfo('0', ConsoleKey.D0, false, false, false);
				case 49:
					return new ConsoleKeyInfo('1', ConsoleKey.D1, false, false, false);
				case 50:
					return new ConsoleKeyInfo('2', ConsoleKey.D2, false, false, false);
				case 51:
					return new ConsoleKeyInfo('3', ConsoleKey.D3, false, false, false);
				case 52:
					return new ConsoleKeyInfo('4', ConsoleKey.D4, false, false, false);
				case 53:
					return new ConsoleKeyInfo('5', ConsoleKey.D5, false, false, false);
				case 54:
					return new ConsoleKeyInfo('6', ConsoleKey.D6, false, false, false);
				case 55:
					return new ConsoleKeyInfo('7', ConsoleKey.D7, false, false, false);
				case 56:
					return new ConsoleKeyInfo('8', ConsoleKey.D8, false, false, false);
				case 57:
					return new ConsoleKeyInfo('9', ConsoleKey.D9, false, false, false);
				case 60:
					return new ConsoleKeyInfo('<', ConsoleKey.OemComma, true, false, false);
				case 62:
					return new ConsoleKeyInfo('>', ConsoleKey.OemPeriod, true, false, false);
				case 63:
					return new ConsoleKeyInfo('?', ConsoleKey.Oem2, true, false, false);
				// Upper-case letters 65 to 90 set Shift; the lower-case block from 97 keeps the
				// same upper-case KeyChar and leaves Shift clear.
				case 65:
					return new ConsoleKeyInfo('A', ConsoleKey.A, true, false, false);
				case 66:
					return new ConsoleKeyInfo('B', ConsoleKey.B, true, false, false);
				case 67:
					return new ConsoleKeyInfo('C', ConsoleKey.C, true, false, false);
				case 68:
					return new ConsoleKeyInfo('D', ConsoleKey.D, true, false, false);
				case 69:
					return new ConsoleKeyInfo('E', ConsoleKey.E, true, false, false);
				case 70:
					return new ConsoleKeyInfo('F', ConsoleKey.F, true, false, false);
				case 71:
					return new ConsoleKeyInfo('G', ConsoleKey.G, true, false, false);
				case 72:
					return new ConsoleKeyInfo('H', ConsoleKey.H, true, false, false);
				case 73:
					return new ConsoleKeyInfo('I', ConsoleKey.I, true, false, false);
				case 74:
					return new ConsoleKeyInfo('J', ConsoleKey.J, true, false, false);
				case 75:
					return new ConsoleKeyInfo('K', ConsoleKey.K, true, false, false);
				case 76:
					return new ConsoleKeyInfo('L', ConsoleKey.L, true, false, false);
				case 77:
					return new ConsoleKeyInfo('M', ConsoleKey.M, true, false, false);
				case 78:
					return new ConsoleKeyInfo('N', ConsoleKey.N, true, false, false);
				case 79:
					return new ConsoleKeyInfo('O', ConsoleKey.O, true, false, false);
				case 80:
					return new ConsoleKeyInfo('P', ConsoleKey.P, true, false, false);
				case 81:
					return new ConsoleKeyInfo('Q', ConsoleKey.Q, true, false, false);
				case 82:
					return new ConsoleKeyInfo('R', ConsoleKey.R, true, false, false);
				case 83:
					return new ConsoleKeyInfo('S', ConsoleKey.S, true, false, false);
				case 84:
					return new ConsoleKeyInfo('T', ConsoleKey.T, true, false, false);
				case 85:
					return new ConsoleKeyInfo('U', ConsoleKey.U, true, false, false);
				case 86:
					return new ConsoleKeyInfo('V', ConsoleKey.V, true, false, false);
				case 87:
					return new ConsoleKeyInfo('W', ConsoleKey.W, true, false, false);
				case 88:
					return new ConsoleKeyInfo('X', ConsoleKey.X, true, false, false);
				case 89:
					return new ConsoleKeyInfo('Y', ConsoleKey.Y, true, false, false);
				case 90:
					return new ConsoleKeyInfo('Z', ConsoleKey.Z, true, false, false);
				case 97:
					return new ConsoleKeyInfo('A', ConsoleKey.A, false, false, false);
				case 98:
					return new ConsoleKeyInfo('B', ConsoleKey.B, false, false, false);
				case 99:
					return new ConsoleKeyInfo('C', ConsoleKey.C, false, false, false);
				case 100:
					return new ConsoleKeyInfo('D', ConsoleKey.D, false, false, false);
				case 101:
					return new ConsoleKeyInfo('E', ConsoleKey.E, false, false, false);
				case 102:
					return new ConsoleKeyInfo('F', ConsoleKey.F, false, false, false);
				case 103:
					return new ConsoleKeyInfo('G', ConsoleKey.G, false, false, false);
				case 104:
					return new ConsoleKeyInfo('H', ConsoleKey.H, false, false, false);
				case 105:
					return new ConsoleKeyInfo('I', ConsoleKey.I, false, false, false);
				case 106:
					return new ConsoleKeyInfo('J', ConsoleKey.J, false, false, false);
				case 107:
					return new ConsoleKeyInfo('K', ConsoleKey.K, false, false, false);
				case 108:
					return new ConsoleKeyInfo('L', ConsoleKey.L, false, false, false);
				case 109:
					return new ConsoleKeyInfo('M', ConsoleKey.M, false, false, false);
				case 110:
					return new ConsoleKeyInfo('N', ConsoleKey.N, false, false, false);
				case 111:
					return new ConsoleKeyInfo('O', ConsoleKey.O, false, false, false);
				case 112:
					return new ConsoleKeyInfo('P', ConsoleKey.P, false, false, false);
				case 113:
					return new ConsoleKeyInfo('Q', ConsoleKey.Q, false, false, false);
				case 114:
					return new ConsoleKeyInfo('R', ConsoleKey.R, false, false, false);
				case 115:
					return new ConsoleKeyInfo('S', ConsoleKey.S, false, false, false);
				case 116:
					return new ConsoleKeyInfo('T', ConsoleKey.T, false, false, false);
				case 117:
					return new ConsoleKeyInfo('U', ConsoleKey.U, false, false, false);
				case 118:
					return new ConsoleKeyInfo('V', ConsoleKey.V, false, false, false);
				case 119:
					return new ConsoleKeyInfo('W', ConsoleKey.W, false, false, false);
				case 120:
					return new ConsoleKeyInfo('X', ConsoleKey.X, false, false, false);
				case 121:
					return new ConsoleKeyInfo('Y', ConsoleKey.Y, false, false, false);
				case 122:
					return new ConsoleKeyInfo('Z', ConsoleKey.Z, false, false, false);
				// Any code without a case, including 91 to 96 and everything above 122, is
				// reported as a Spacebar press.
				default:
					return new ConsoleKeyInfo(' ', ConsoleKey.Spacebar, false, false, false);
			}
		}
		
		/// <summary>
		/// Reads from the same stream as InputChar, so any rest of a line that InputChar left
		/// unread is returned first.
		/// </summary>
		public override string InputStr()
		{
			return System.Console.ReadLine();
		}

	}
}
