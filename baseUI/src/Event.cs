using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace baseUI
{
	/// <summary>
	/// Jediná běžící instance programu. První spuštění vlastní pojmenovanou událost jádra
	/// (NativeMethods) a čeká na ni ve vlákně na pozadí; každé další spuštění ji najde, nechá své
	/// argumenty v souboru v SettingsPath (řádek = argument, UTF-8) a událost nastaví.
	/// Vlastník pak argumenty předá v UI vlákně okna metodě MainForm.OnEventSignalled.
	/// </summary>
	public class Event
	{
		#region Konstanty

		private const string NAZEV = "SMSposilac.exe";
		private const uint EVENT_MODIFY_STATE = 0x0002;
		private const uint SYNCHRONIZE = 0x00100000;
		private const uint INFINITE = 0xFFFFFFFF;
		private const uint WAIT_OBJECT_0 = 0;
		private const uint WAIT_FAILED = 0xFFFFFFFF;

		#endregion

		#region Proměnné

		private IntPtr _handle;
		private bool _vlastnik;		// událost vytvořila tato instance
		private volatile bool _running = true;
		private Form _form;
		private Thread _waiter;

		#endregion

		#region Konstruktor

		/// <summary>
		/// Otevře událost programu, a když žádná instance neběží, vytvoří ji (auto-reset).
		/// Chybějící knihovna kernel32 se projeví výjimkou z P/Invoke (DllNotFoundException /
		/// EntryPointNotFoundException); ta se zde nezachytává.
		/// </summary>
		public Event()
		{
			_handle = NativeMethods.OpenEvent(EVENT_MODIFY_STATE | SYNCHRONIZE, false, NAZEV);
			if (_handle != IntPtr.Zero)
				return;
			_handle = NativeMethods.CreateEvent(IntPtr.Zero, false, false, NAZEV);
			if (_handle == IntPtr.Zero)
				throw new InvalidOperationException("Nelze vytvořit událost " + NAZEV + ".");
			_vlastnik = true;

			// Argumenty, které nechala spuštění pro již ukončenou instanci, nikomu nepatří.
			foreach (string soubor in SouboryArgumentu())
				File.Delete(soubor);
		}

		#endregion

		#region Veřejné metody

		/// <summary>Zapamatuje si hlavní okno (už s handle); vlastník začne čekat na signály.</summary>
		public void SetObject(Form form)
		{
			_form = form;
			if (_vlastnik && _waiter == null)
			{
				_waiter = new Thread(new ThreadStart(Cekej));
				_waiter.IsBackground = true;
				_waiter.Name = "Event " + NAZEV;
				_waiter.Start();
			}
		}

		/// <summary>True, když už běží jiná instance, která událost vlastní.</summary>
		public bool EventAlreadyExists()
		{
			return !_vlastnik;
		}

		/// <summary>
		/// Předá argumenty (null = žádné) běžící instanci a nastaví událost. Vlastník volaný po
		/// Running = false jen uvolní své čekající vlákno, počká na jeho konec a událost zavře.
		/// </summary>
		public void SignalEvent(string[] args)
		{
			if (_vlastnik && !_running)
			{
				NativeMethods.SetEvent(_handle);
				if (_waiter == null || _waiter.Join(5000))
				{
					NativeMethods.CloseHandle(_handle);
					_handle = IntPtr.Zero;
				}
				return;
			}

			// Jedinečné jméno, řazené podle času; přejmenování zaručí, že se nečte napůl zapsaný soubor.
			string soubor = Path.Combine(NastaveniAplikace.SettingsPath, NAZEV + "."
				+ DateTime.UtcNow.Ticks.ToString("D19") + "." + Guid.NewGuid().ToString("N") + ".args");
			File.WriteAllLines(soubor + ".tmp", args == null ? new string[0] : args, new UTF8Encoding(false));
			File.Move(soubor + ".tmp", soubor);
			NativeMethods.SetEvent(_handle);
		}

		/// <summary>Po vynulování vlákno čekající na událost při příštím signálu skončí.</summary>
		public bool Running
		{
			set { _running = value; }
		}

		#endregion

		#region Čekající vlákno

		private void Cekej()
		{
			uint vysledek;
			while ((vysledek = NativeMethods.WaitForSingleObject(_handle, INFINITE)) != WAIT_FAILED && _running)
			{
				// Jiný výsledek než WAIT_OBJECT_0 je přerušené čekání (pod Mono signál): čeká se znovu.
				// Návrat z volání je zároveň místo, kde runtime při ukončení procesu vlákno zastaví.
				if (vysledek != WAIT_OBJECT_0)
					continue;
				foreach (string soubor in SouboryArgumentu())
				{
					string[] args;
					try
					{
						args = File.ReadAllLines(soubor, Encoding.UTF8);
						File.Delete(soubor);
					}
					catch (IOException) { continue; }
					try
					{
						// Pole se předává jako jeden parametr, ne jako seznam parametrů.
						_form.BeginInvoke(new EventSignalledHandler(MainForm.Instance.OnEventSignalled), new object[] { args });
					}
					catch (InvalidOperationException)
					{
						return; // okno už nemá handle, program končí
					}
				}
			}
		}

		private static string[] SouboryArgumentu()
		{
			string[] soubory = Directory.GetFiles(NastaveniAplikace.SettingsPath, NAZEV + ".*.args");
			Array.Sort(soubory, StringComparer.Ordinal);
			return soubory;
		}

		#endregion
	}
}
