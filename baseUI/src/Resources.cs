using System.Drawing;
using System.IO;
using System.Reflection;

namespace baseUI
{
	/// <summary>
	/// Metody usnadňující používání zdrojů
	/// </summary>
	public sealed class Resources
	{
		private Resources(){}

		/// <summary>
		/// Metoda pro získání ikony zadané cesty, zdroj
		/// musí být v projektu EmbeddedResource. Zdroj musí
		/// být ve stejného assembly jako tato metoda
		/// </summary>
		/// <param name="resourceName">Název zdroje (Forms.SMSeditor.CloseTab.ico)</param>
		/// <returns>Ikona ze zdroje</returns>
		public static System.Drawing.Icon GetIcon(string resourceName)
		{
			// resourceName must be the full manifest name including the default namespace. A
			// missing resource yields a null stream and the constructor then throws.
			using(Stream stream =_asm.GetManifestResourceStream(resourceName))
			{
				return new Icon(stream);
			}
		}

		/// <summary>
		/// Metoda vrací bitmapu ze vloženého zdroje ve stejném assembly
		/// </summary>
		/// <param name="resourceName">Název zdroje</param>
		/// <returns>Bitmapa</returns>
		public static Bitmap GetBitmap(string resourceName)
		{
			// This overload searches only this library's assembly, not the caller's.
			return GetBitmap(resourceName,_asm);
		}

		/// <summary>
		/// Metoda vrací bitmapu ze vloženého zdroje v zadaném assembly
		/// </summary>
		/// <param name="resourceName">Název zdroje</param>
		/// <param name="assembly">Assembly, kde je zdroj obsažen</param>
		/// <returns>Bitmapa</returns>
		public static Bitmap GetBitmap(string resourceName,Assembly assembly)
		{
			// Use this overload for resources embedded in another assembly. The stream stays
			// open, because GDI+ may read from it for as long as the bitmap lives.
			return new Bitmap(assembly.GetManifestResourceStream(resourceName));
		}
		/// <summary>
		/// Metoda vrací obrázek ze vloženého zdroje
		/// </summary>
		/// <param name="resourceName">Název zdroje</param>
		/// <returns>Obrázek</returns>
		public static Image GetImage(string resourceName)
		{
			// The stream stays open for the image's lifetime, as GetAnimatedImage explains.
			return Image.FromStream(_asm.GetManifestResourceStream(resourceName));
		}

		/// <summary>
		/// Metoda vrací animovaný obrázek ze vloženého zdroje (gif)
		/// </summary>
		/// <param name="resourceName">Název zdroje</param>
		/// <returns>Animovaný Obrázek</returns>
		public static Image GetAnimatedImage(string resourceName)
		{
			// The stream is deliberately left open, because GDI+ reads GIF frames from it for as
			// long as the image lives.
			return Image.FromStream(_asm.GetManifestResourceStream(resourceName));
		}

		/// <summary>
		/// This is the assembly of this library, whichever assembly calls these methods.
		/// </summary>
		static Assembly _asm = Assembly.GetExecutingAssembly();
	}
}
