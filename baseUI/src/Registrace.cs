using System;
using System.Windows.Forms;
using System.IO.IsolatedStorage;
using System.IO;
using System.Security;
using System.Reflection;
using System.Management;
using System.Text.RegularExpressions;
using System.Diagnostics;

using baseUI.Properties;

namespace baseUI
{
	/// <summary>
	/// Summary description for Registrace.
	/// </summary>
	public sealed class Registrace
	{
		#region Inicializace singletonu

		private Registrace(){}

		#endregion

		#region Veřejné metody

		/// <summary>
		/// Metoda pro spuštění jména prohlížeče pro objednání licence
		/// v ekonomickém systému
		/// </summary>
		public static void ObjednatLicenci(IWin32Window owner)
		{
			string cpuId = string.Empty;
			try
			{
				// Without a machine code no order can be placed, so any WMI failure ends the order
				// here after a status message.
				cpuId = GetCPUId();
			}
			catch 
			{
				MainForm.Instance.StatusMessage(core.UdalostTyp.Chyba,
					"Váš systém nesplňuje požadavky pro běh SMS posílače Zenrerel. "
					+"Zkontrolujte na http://sms-sender.example/stahnout-sms-posilac.aspx");
				return;
			}

			
			// The ticket is appended as an extra query parameter only when it is non-empty.
			string ticket = Uzivatel.Instance.GetTicketForQueryString();
			if(!string.IsNullOrEmpty(ticket))
				ticket = "&" + ticket;
			try
			{
				// The machine code is escaped because board and PC parts come from hardware data,
				// even though GetInfo strips them to letters and digits.
				Process.Start("http://sms-sender.example/registrace-posilace.aspx?kod=" + Uri.EscapeDataString(cpuId ?? string.Empty) +ticket);
			}
			catch
			{
				MessageBox.Show(owner,
					"Nepodařilo se spustit prohlížeč internetu.",
					"Chyba",
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Metoda zaregistruje software jako plnou verzi
		/// </summary>
		/// <param name="varSymbol">Variabilní symbol sloužící
		/// k identifikaci organizace v infosystému</param>
		/// <returns>Vrací výsledek registrace</returns>
		public static SMSservice.RegistrationResult AktivovatPlnouVerzi(int varSymbol)
		{
			// This takes the version of the running executable, not of this library.
			string version = Assembly.GetEntryAssembly().GetName().Version.ToString();
			return core.WebService.Instance.GetRegistrationResult(
					GetCPUId(),version, varSymbol);
		}

		/// <summary>
		/// Metoda uloží licenci na PC
		/// </summary>
		/// <param name="licenceBase64">Licence v textu</param>
		/// <exception cref="UnauthorizedAccessException">Při nedostatku oprávnění
		/// zapisovat soubor do místa, kde je uložena licence</exception>
		/// <returns>Vrací true, pokud se licenci podařilo uložit, jinak false</returns>
		public static bool UlozLicencniSoubor(string licenceBase64)
		{
			IsolatedStorageFile storageForDomain = null;
			try
			{
				// The machine store is shared by all users of the computer, so the licence applies
				// machine-wide.
				storageForDomain = IsolatedStorageFile.GetMachineStoreForAssembly();
			}
			catch(SecurityException ex)
			{
				// The security failure is rethrown as the exception the documentation promises to
				// callers.
				throw new UnauthorizedAccessException(
					"Nemáte práva potřebná pro běh tohoto programu",ex);
			}

			try
			{
				// The file name includes the app domain's friendly name, so executables with
				// different names keep separate licence files.
				string sLicenceFile = string.Format("esemeska.Full.{0}", 
					AppDomain.CurrentDomain.FriendlyName);
				
				// FileMode.Create overwrites any earlier licence file.
				using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(
					sLicenceFile, FileMode.Create, storageForDomain))
				{
					using (BinaryWriter wtr = new BinaryWriter(stream))
					{
						// Invalid base64 throws FormatException, which the catch below turns into
						// false.
						byte[] binLicence = Convert.FromBase64String(licenceBase64);
						wtr.Write(binLicence);
					}
				}
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Metoda získá Id procesoru z WMI
		/// </summary>
		/// <returns>Identifikační číslo CPU</returns>
		public static string GetCPUIdOld()
		{
			// Get the ProcessorId from WMI

			string sCPUId = string.Empty;

			using (ManagementClass mc = new ManagementClass("Win32_Processor"))
			{
				using (ManagementObjectCollection moc = mc.GetInstances())
				{
					foreach (ManagementObject mo in moc)
					{
						// Only the first processor that reports an ID is used, but the loop still
						// runs to dispose every object.
						if (string.IsNullOrEmpty(sCPUId))
						{
							if(mo.Properties["ProcessorId"].Value != null)
								sCPUId = mo.Properties["ProcessorId"].Value.ToString();
						}
						mo.Dispose();
					}
					return sCPUId;
				}
			}
		}

		/// <summary>
		/// Metoda získá Jedinečný kód sestrojený z hodnot ProcessorID,
		/// PNPDeviceID a IdentifyingNumber
		/// </summary>
		public static string GetCPUId()
		{
			// CPUID
			string cpuId = GetCPUIdOld();
			// Without a CPU ID the empty value is returned, so no code is ever built from the
			// board and PC parts alone.
			if (string.IsNullOrEmpty(cpuId))
				return cpuId;

			// Motherboard
			string motherboardId = GetInfo("Win32_MotherboardDevice", "PNPDeviceID");
			// With CPU "X1", board "P2" and PC "N3" the code is "X1-AP2-BN3". Changing the letters
			// or their order gives a different code for the same machine.
			if(!string.IsNullOrEmpty(motherboardId))
				cpuId = string.Format("{0}-A{1}"
					, cpuId, motherboardId);

			// PC
			string pcId = GetInfo("Win32_ComputerSystemProduct", "IdentifyingNumber");
			if(!string.IsNullOrEmpty(pcId))
				cpuId = string.Format("{0}-B{1}"
					, cpuId, pcId);

			return cpuId;
		}

		#endregion

		#region Privátní metody

		/// <summary>
		/// Získá a vrací informaci z WMI
		/// </summary>
		/// <param name="objectName">Název WMI objektu
		/// (Win32_MotherboardDevice)></param>
		/// <param name="propertyName">Název vlastnosti objektu
		/// (npř PNPDeviceID, IdentifyingNumber atd. podle objektu)</param>
		/// <returns>Hodnota konkrétní vlastnosti</returns>
		private static string GetInfo(string objectName, string propertyName)
		{
			string identifier = string.Empty;

			using (ManagementClass mc = new ManagementClass(objectName))
			{
				using (ManagementObjectCollection moc = mc.GetInstances())
				{
					foreach (ManagementObject mo in moc)
					{
						if (string.IsNullOrEmpty(identifier))
						{
							if(mo.Properties[propertyName].Value != null)
								identifier = mo.Properties[propertyName].Value.ToString();
						}
						mo.Dispose();
					}
				}
			}

			//Odstranení nepovolených znaků
			if(!string.IsNullOrEmpty(identifier))
				identifier = Regex.Replace(
					identifier,
					@"[^a-zA-Z0-9]",
					string.Empty);

			return identifier;
		}

		#endregion
	}
}
