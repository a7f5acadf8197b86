using System;
using System.Media;
using System.IO;
using System.Security.Permissions;
using System.Windows.Forms;

using baseUI.Properties;

namespace baseUI
{
	/// <summary>
	/// Metody služící k přehrání zvuků
	/// </summary>
	public sealed class Notifikator
	{
		#region Inicializace singletonu

		private Notifikator(){}
		#endregion
		#region Veřejné metody

		/// <summary>
		/// Metoda přehraje zvukový soubor
		/// </summary>
		/// <param name="zvuk">Soubor se zvukem. Je-li zadaný
		/// s absolutní cestou, je použit tak jak je. Je-li zadaný
		/// s relativní cestou, je doplněn o absolutní cestu
		/// aplikace</param>
		/// <param name="zvukDefault">Zvuk, který je přehrán,
		/// neexistuje-li soubor zadaný parametrem zvuk</param>
		[SecurityPermission(SecurityAction.Demand,Flags=SecurityPermissionFlag.UnmanagedCode)] 
		public static void PrehrajZvuk(string zvuk,string zvukDefault)
		{
			// A null or empty sound name plays nothing at all, not even the system fallback sound.
			if (zvuk != null && zvuk != string.Empty)
			{
				string fullFileName = GetFullFileName(zvuk);
				
				// A missing primary file falls back to the default sound if one is given,
				// otherwise to the system asterisk sound.
				if (!File.Exists(fullFileName))
				{
					if (zvukDefault != null && zvukDefault != string.Empty)
					{
						fullFileName = GetFullFileName(zvukDefault);
					}
					else
					{
						SystemSounds.Asterisk.Play();
						return;
					}
				}
				try
				{
					// When fullFileName is rooted, Path.Combine returns it unchanged. A relative
					// SoundsPath is anchored to the application start folder here.
					using(SoundPlayer sp = new SoundPlayer(Path.Combine(Application.StartupPath,fullFileName)))
						sp.Play();
				}
				catch
				{
					// Any failure to load or play the file, including a missing default file,
					// falls back to the system asterisk sound.
					SystemSounds.Asterisk.Play();
				}
			}
		}
		/// <summary>
		/// Metoda přehraje zvukový soubor, neexistuje-li,
		/// přehraje se systémový zvuk
		/// </summary>
		/// <param name="zvuk">zvukový soubor, který má být přehrán</param>
		[SecurityPermission(SecurityAction.Demand,Flags=SecurityPermissionFlag.UnmanagedCode)] 
		public static void PrehrajZvuk(string zvuk)
		{
			PrehrajZvuk(zvuk,null);
		}

		#endregion
		
		#region Privátní metody

		/// <summary>
		/// Metoda získá úplnou cestu k souboru
		/// </summary>
		/// <param name="filePath">Soubor se zvukem. Je-li zadaný
		/// s absolutní cestou, je použit tak jak je. Je-li zadaný
		/// s relativní cestou, je doplněn o cestu
		/// ke zvukům aplikace</param>
		/// <returns>Cestu k souboru</returns>
		private static string GetFullFileName(string filePath)
		{
			if (Path.IsPathRooted(filePath))
			{
				return filePath;
			}
			else
			{
				// Relative names resolve against the sound folder, for example "ring.wav" becomes
				// SoundsPath\ring.wav.
				return Path.Combine(NastaveniAplikace.SoundsPath,filePath);
			}
		}

		#endregion
	}
}
