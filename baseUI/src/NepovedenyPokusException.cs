using System;

namespace baseUI
{
	/// <summary>
	/// Výjimka oznamující, že požadovaná operace nemohla být provedena.
	/// </summary>
	public class NepovedenyPokusException : Exception
	{
		/// <summary>
		/// Inicializuje instanci třídy NepovedenyPokusException.
		/// </summary>
		public NepovedenyPokusException(string message)
			:base(message)
		{ }
	}
}
