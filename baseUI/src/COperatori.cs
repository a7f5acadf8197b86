using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using core;
using core.Zenrerel;
using config;

namespace baseUI
{
	/// <summary>
	/// Reprezentuje nastavení operátorů, kteří jsou nainstalováni v systému.
	/// <para/>Chování této třídy se přizpůsobuje na základě registrace a tudíž je možné ji používat i v produkční verzi.
	/// <para/>Obsahuje všechny operátory.
	/// </summary>
	public sealed class COperatori
	{
		internal const int DEFAULT_OPERATOR_ID = 4;

		private static COperatori _instance = new COperatori();

		private COperatorCollection _operatori;
		private CWebovaBranaCollection _brany;
		private CZemeCollection _seznamZemi;


		/// <summary>
		/// Vrací instanci třídy COperatori.
		/// </summary>
		public static COperatori Instance
		{
			get { return _instance; }
		}

		/// <summary>
		/// Vrací seznam nainstalovaných operatorů.
		/// </summary>
		public COperatorCollection Operatori
		{
			get { return _operatori; }
		}

		/// <summary>
		/// Vrací seznam webových bran.
		/// </summary>
		public CWebovaBranaCollection Brany
		{
			get { return _brany; }
		}

		/// <summary>
		/// Vrací seznam zemí operátorů.
		/// </summary>
		public CZemeCollection SeznamZemi
		{
			get { return _seznamZemi; }
		}

		/// <summary>
		/// Vrací výchozího operátora.
		/// </summary>
		public COperator DefaultniOperator
		{
			// Assumes the operator with this ID is among the loaded operators.
			get { return _operatori.ItemByID(DEFAULT_OPERATOR_ID); }
		}


		/// <summary>
		/// Konstruktor.
		/// </summary>
		public COperatori()
		{
			_operatori = new COperatorCollection();
			_brany = new CWebovaBranaCollection();
			_seznamZemi = new CZemeCollection();
		}

		/// <summary>
		/// Načte operátory nainstalované v systému.
		/// </summary>
		/// <returns>Chybová hláška.</returns>
		public string NactiOperatory()
		{
			COperator op;
			CWebovaBrana branaInstanta;

			System.Type[] types;
			System.Reflection.Assembly assembly;

			List<System.Type> weboveGateTypy = new List<System.Type>();

			_seznamZemi.Clear();
			_operatori.Clear();
			_brany.Clear();

			//nejdříve se přidá výchozí operátor
			COperator defaultniOperator = new core.Zenrerel.COperatorZenrerel();
			_operatori.Add(defaultniOperator);

			byte[] publicKey = System.Reflection.Assembly.GetExecutingAssembly().GetName().GetPublicKey();

			#region nacteni operatoru

			try
			{
				if (!Directory.Exists(NastaveniAplikace.OperatorsPath))
					Directory.CreateDirectory(NastaveniAplikace.OperatorsPath);

				//operátoři jsou v knihovnách v adresáři operátorů
				foreach (string dllFile in Directory.GetFiles(NastaveniAplikace.OperatorsPath, "*.dll"))
				{
					assembly = System.Reflection.Assembly.LoadFile(Path.GetFullPath(dllFile));
					// A DLL is used only when its public key equals this assembly's own; any other
					// file is reported and skipped without loading its types.
					if (Utils.CompareArrays(assembly.GetName().GetPublicKey(), publicKey))
					{
						try
						{
							types = assembly.GetExportedTypes();
							foreach (System.Type t in types)
							{
								if (t.IsSubclassOf(typeof(COperator))) //načte se operátor
								{
									op = (COperator)Activator.CreateInstance(t);
									_operatori.Add(op);
								}
								else if (t.IsSubclassOf(typeof(CWebovaBrana)))
								{
									weboveGateTypy.Add(t);
								}
							}
						}
						catch
						{
							MainForm.Instance.StatusMessageFormat(UdalostTyp.Varovani, "Operátor {0} není kompatibilní s touto verzí programu SMS posílač Zenrerel.", Path.GetFileName(assembly.CodeBase));
						}
					}
					else
						MainForm.Instance.StatusMessageFormat(UdalostTyp.Varovani, "Operátor {0} není kompatibilní s touto verzí programu SMS posílač Zenrerel.", Path.GetFileName(assembly.CodeBase));
				}
			}
			catch
			{
				MainForm.Instance.StatusMessage(UdalostTyp.Chyba, "Chyba při načítání operátorů");
			}

			#endregion

			Dictionary<COperator, List<CWebovaBrana>> problematickeBrany = new Dictionary<COperator, List<CWebovaBrana>>();

			#region nacteni bran

			int[] gateIDs;
			try
			{
				gateIDs = WebService.Instance.GetPublicGates();
			}
			catch (Exception e)
			{
				// Without the server's gate list no gate can be checked, so loading stops here
				// with an error text; operators are already loaded but no gate, country list
				// assignment or settings activation has happened.
				return "Nezdařilo se načíst webové brány:" + Environment.NewLine + e.Message;
			}

			if (gateIDs == null)
				return "Nezdařilo se načíst webové brány.";

			List<int> serverGates = new List<int>(gateIDs);

			foreach (COperator o in _operatori)
			{
				//načtu kodZeme operatora
				if (!_seznamZemi.Contains(o.Zeme.Kod))
					_seznamZemi.Add(o.Zeme);

				foreach (CWebovaBrana br in o.WeboveBrany)
				{
					if (br.JeVolna || ApplicationClass.IsRegistered)
					{
						if (serverGates.Contains(br.ID)) //brana je na seznamu aktivnich bran na serveru
							_brany.Add(br);
						else //brana neni na seznamu aktivnich bran
						{
							MainForm.Instance.StatusMessageFormat(UdalostTyp.Varovani, "Brána \"{0}\" je kvůli problémům dočasně vypnutá.", br.Nazev);

							if (!problematickeBrany.ContainsKey(o))
								problematickeBrany.Add(o, new List<CWebovaBrana>());

							problematickeBrany[o].Add(br);
						}
					}
					else //nemá se na ni přistupovat, je placená a aplikace neni zaregistrovana
					{
						if (!problematickeBrany.ContainsKey(o))
							problematickeBrany.Add(o, new List<CWebovaBrana>());

						problematickeBrany[o].Add(br);
					}
					// Any gate type an operator already instantiated is dropped from the list, so
					// the later pass only creates gates no loaded operator owns, including those
					// removed above.
					weboveGateTypy.Remove(br.GetType());
				}
			}

			//vyřadím brány
			foreach (COperator o in problematickeBrany.Keys)
			{
				foreach (CWebovaBrana problematickaBrana in problematickeBrany[o])
				{
					o.WeboveBrany.Remove(problematickaBrana);
				}
			}

			//nakonec načtu brány, které byly odebrány pro nemožnost se registrovat k účtu operátora
			foreach (Type typBrany in weboveGateTypy)
			{
				// These leftover gates are attached to the default operator, so each plugin gate
				// type must have a constructor taking a single COperator.
				branaInstanta = (CWebovaBrana)Activator.CreateInstance(typBrany, new Object[] { defaultniOperator });

				// A leftover gate is added only when the server lists it and it is free or the
				// application is registered; otherwise it is silently ignored, with no status
				// message.
				if (serverGates.Contains(branaInstanta.ID))
					if (branaInstanta.JeVolna || ApplicationClass.IsRegistered) //neni brana placena a nebo je aplikace zaregistrovana
					{
						defaultniOperator.WeboveBrany.Add(branaInstanta);
						_brany.Add(branaInstanta);
					}
			}
			#endregion


			#region vyřazení problematických operátorů

			//každý operátor musí mít alespoň jednu platnou bránu
			List<COperator> operatoriProVyrazeni = new List<COperator>();

			// An operator left with no gate is dropped and never registered under its country; its
			// country stays in the list, possibly with no operators.
			foreach (COperator o in _operatori)
			{
				if (o.WeboveBrany.Count == 0) //nema zadnou platnou branu
				{
					operatoriProVyrazeni.Add(o);
				}
				else
				{
					_seznamZemi.ZemePodleKodu(o.Zeme.Kod).Operatori.Add(o);
				}
			}

			foreach (COperator o in operatoriProVyrazeni)
			{
				_operatori.Remove(o);
			}

			#endregion

			//zaktivuji nastaveni aplikace
			CustomSettings.Instance.Aktivuj(ApplicationClass.IsRegistered);

			//přiřadím brány do veřejných zemí
			foreach (CWebovaBrana wb in _brany)
			{
				// A gate limited to one country goes only to its operator's country; any other
				// gate is added to every country, so one gate instance can appear in many
				// countries.
				if (wb.JeOmezenaVZemi) //brána je omezená na 1 zemi
				{
					_seznamZemi.ZemePodleKodu(wb.Operator.Zeme.Kod).Brany.Add(wb);
				}
				else
				{
					foreach (CZeme z in _seznamZemi)
					{
						z.Brany.Add(wb);
					}
				}
			}

			// Null means success; every failure path returns a message instead.
			return null;
		}

		/// <summary>
		/// Načte nastavení ulozena v konfiguračním souboru o pro jednotlivé operátory a brány.
		/// </summary>
		public void NactiNastaveni()
		{
			CWebovaBrana wb;
			foreach (CWebGateSettings ws in Uzivatel.Instance.Nastaveni.Gates)
			{
				// Saved entries for gates that were not loaded (inactive, unlicensed or missing
				// plugin) are skipped, and their logins are lost on the next save.
				if (_brany.Contains(ws.GateID))
				{
					wb = _brany.ItemByID(ws.GateID);

					wb.Login = ws.Login;
					wb.Pass = ws.Pass;

					if (CustomSettings.Instance.Contains(wb.GetType()))
						CustomSettings.Instance[wb.GetType()].Load(ws.CustomSettings);
				}
			}

			COperator op;
			foreach (COperatorSettings os in Uzivatel.Instance.Nastaveni.Operators)
			{
				if (_operatori.Contains(os.OperatorID))
				{
					op = _operatori.ItemByID(os.OperatorID);
					if (_brany.Contains(os.DefGateID))
						op.DefaultniBrana = _brany.ItemByID(os.DefGateID);
				}
			}
		}

		/// <summary>
		/// Zruší aktuální nastaveni operátorů (vymaže loginy a hesla).
		/// </summary>
		public void ZrusNastaveni()
		{
			foreach (CWebovaBrana wb in _brany)
			{
				wb.Login = "";
				wb.Pass = "";
			}
			CustomSettings.Instance.Reset();
		}

		/// <summary>
		/// Aktualne nastavení operátorů uloží do konfiguračního souboru uživatele.
		/// </summary>
		public void UlozSe()
		{
			// Saving requires a logged-in user, because the settings belong to Uzivatel.Instance;
			// without login nothing is written and only a warning is shown.
			if (!Uzivatel.Instance.Prihlasen)
			{
				MainForm.Instance.StatusMessage(UdalostTyp.Varovani, "Nelze uložit nastavení operátorů, nejste přihlášen");
				return;
			}

			// The stored gate list is rebuilt from scratch, so only currently loaded gates are
			// kept.
			Uzivatel.Instance.Nastaveni.Gates.Clear();
			CustomSettings.Instance.Save();
			foreach (CWebovaBrana wb in _brany)
			{
				if (CustomSettings.Instance.Contains(wb.GetType()))
					Uzivatel.Instance.Nastaveni.Gates.Add(new CWebGateSettings(wb.ID, wb.Login, wb.Pass, CustomSettings.Instance[wb.GetType()].CustomSettings));
				else
					Uzivatel.Instance.Nastaveni.Gates.Add(new CWebGateSettings(wb.ID, wb.Login, wb.Pass));
			}

			Uzivatel.Instance.Nastaveni.Operators.Clear();
			foreach (COperator o in _operatori)
			{
				// Every remaining operator is expected to have a default gate set, since its ID is
				// read here.
				Uzivatel.Instance.Nastaveni.Operators.Add(new COperatorSettings(o.ID, o.DefaultniBrana.ID));
			}
		}

		/// <summary>
		/// Vrací odpovídajici instanci webové brány.
		/// <para/>Jestliže nenalezneli odpovídající bránu, vrací výchozí operátor a tedy výchozí bránu.
		/// </summary>
		/// <param name="branaID">ID brány, kterou chcete najít.</param>
		/// <returns>Odkaz na webovou bránu.</returns>
		public CWebovaBrana DejBranu(int branaID)
		{
			foreach (CWebovaBrana wb in _brany)
			{
				if (wb.ID == branaID)
					return wb;
			}
			// Unknown IDs fall back to the default operator's default gate rather than returning
			// null.
			return DefaultniOperator.DefaultniBrana;
		}

		/// <summary>
		/// Vrací odpovídajici instanci operátora
		/// <para/>Jestliže nenalezneli odpovídající kód země mobilního čísla, vrací výchozí operátor.
		/// </summary>
		/// <param name="cislo">Mobilní číslo, pro které hledáte operátora.</param>
		/// <param name="kodZeme">Kód země mobilního čísla.</param>
		/// <returns>Odkaz na operátora.</returns>
		public COperator DejOperatora(string cislo, string kodZeme)
		{
			foreach (COperator op in _operatori)
			{
				// An operator matches only when both the country code and its own number check
				// agree.
				if (op.Zeme.Kod == kodZeme && op.JeMeCislo(cislo))
					return op;
			}

			//nenašel operátora pro dané číslo
			if (DefaultniOperator.Zeme.Kod == kodZeme)
				return DefaultniOperator;
			// When no operator claims the number, the first operator registered for that country
			// is used; this relies on ZemePodleKodu finding the country and on it having at least
			// one operator.
			return _seznamZemi.ZemePodleKodu(kodZeme).Operatori[0];
		}
	}
}
