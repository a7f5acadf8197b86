using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.IO.IsolatedStorage;
using System.Security;
using System.Globalization;

namespace baseUI
{
	/// <summary>
	/// Dílčí pomocné funkce
	/// </summary>
	public sealed class Utils
	{
		#region Inicializace singletonu

		private Utils(){}

		#endregion

		#region Veřejné metody

		/// <summary>
		/// Metoda porovná pole a určí jestli jsou jejich obsahy stejné
		/// </summary>
		/// <param name="arr1">První pole</param>
		/// <param name="arr2">Druhé pole</param>
		/// <returns>Vrací true, pokud je pole shodné</returns>
		public static bool CompareArrays(byte[] arr1,byte[] arr2)
		{
			// A null array never matches, even when both arrays are null.
			if(arr1 == null || arr2 == null)
				return false;

			if(arr1.Length != arr2.Length)
				return false;

			for(int i=0;i<arr1.Length;++i)
			{
				if(arr1[i] != arr2[i])
					return false;
			}

			return true;
		}

		/// <summary>
		/// Metoda odstraní v textu češtinu
		/// </summary>
		/// <param name="text">Text s češtinou</param>
		/// <returns>Text bez české interpunkce</returns>
		public static string ZbavDiakritiky(string text)
		{
			// FormD splits a letter into its base and a combining mark, for example "č" becomes
			// "c" plus a caron. Letters with no decomposition, such as "ł", stay as they are. A
			// null text throws.
			text = text.Normalize(NormalizationForm.FormD); 
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				// Only the combining marks are dropped, so "žluťoučký" becomes "zlutoucky".
				if (CharUnicodeInfo.GetUnicodeCategory(text[i]) !=
					UnicodeCategory.NonSpacingMark)
				{
					sb.Append(text[i]);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Metoda pro zakódování souboru pomocí SHA1
		/// </summary>
		/// <param name="fileName">Soubor, nad kterým se má zpracování provést</param>
		/// <returns>Řetezec s hexadecimalnímy hodnotami výsledku</returns>
		public static string GetFileHash(string fileName)
		{
			using (HashAlgorithm hashAlgorithm = new SHA1Managed())
			{
				using (Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
				{
					byte[] hashBytes = hashAlgorithm.ComputeHash(stream);
					// The result is uppercase hex pairs joined by dashes, for example "A1-0F-…",
					// which gives 59 characters for the 20 SHA1 bytes.
					return BitConverter.ToString(hashBytes);
				}
			}
		}

		/// <summary>
		/// Metoda pro zakódování textu pomocí SHA1
		/// </summary>
		/// <param name="data">Text, který chceme zakódovat</param>
		/// <returns>Řetezec s hexadecimalnímy hodnotami výsledku</returns>
		public static string GetHash(string data)
		{
			using (HashAlgorithm hashAlgorithm = new SHA1Managed())
			{
				// The text is hashed as UTF-8, so the same text hashes the same on any system code
				// page. A null value throws.
				byte[] hashBytes = hashAlgorithm.ComputeHash(Encoding.UTF8.GetBytes(data));
				return BitConverter.ToString(hashBytes);
			}
		}

		#endregion
		
	}
}
