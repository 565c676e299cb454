/*
 * Abstract source of single keys and whole lines for the console readers.
 */
using System;

namespace MonoRogue
{
	public abstract class KeyInput
	{
		protected KeyInput()
		{
		}
		
		public abstract ConsoleKeyInfo InputChar();
		
		public abstract string InputStr();
	}
}
