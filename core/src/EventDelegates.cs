namespace core
{
	/// <summary>Delegáty událostí</summary>
	public class EventDelegates
	{
		/// <summary>Událost nastavá, když brána vyžádá zadání authentizačního kódu 3. strany</summary>
		public delegate void BranaPotrebujeZadatKodEventHandler(KodEventArgs e);
		/// <summary>Událost nastane, když není zadán authentizační kód, který brána vyžádala</summary>
		public delegate void KodNezadanEventHandler();
		/// <summary>Událost je spuštěna, když zachycena nějaká chyba, nebo stav jiného typu než vypínání brány.</summary>
		public delegate void StatusBranyEventHandler(UdalostTyp typUdalosti, string status);
		/// <summary>Událost je spuštěna, když se změní stav</summary>
		public delegate void StatusEventHandler(UdalostTyp typUdalosti, CKontaktInfo kontaktInfo, string status);

		/// <summary>
		/// Title and content of a notification.
		/// </summary>
		public delegate void StatusNotifyEventHandler(string title, string content);
	}
}
