/*
 * Wraps one SMSservice30 client object and turns each of its calls into a method that never
 * throws, except GetPublicGates. Callers set Jmeno and Heslo first, and almost every method
 * forwards those two fields with its own arguments to the matching client call. Failures become
 * fallback return values: null, false, empty collections, -1, or objects marked Chyba. Many of
 * them are also reported through the StatusChanged event. Dispose releases the client, after which
 * this object can no longer reach the service.
 */
using System;
using System.Collections.Generic;
using SMSservice;

namespace core
{
public sealed class WebService : IDisposable
{
    #region Private properties
    /// <summary>
    /// Backing delegate for StatusChanged. It stays null while no handler is attached, and
    /// OnStatusChanged checks for that before raising.
    /// </summary>
    private EventDelegates.StatusEventHandler event_StatusChanged = null;
    #region Internal use data
    /// <summary>
    /// Single client used by every call. The constructor creates it and Dispose sets it to null.
    /// </summary>
    private SMSservice30 _SMSservice = null;
    #endregion
    /// <summary>
    /// Credentials sent with almost every request. Login does not fill them, so they must be set
    /// through Jmeno and Heslo before other calls. ChybovaZprava also uses an empty _jmeno to
    /// choose the anonymous report.
    /// </summary>
    private string _jmeno;
	private string _heslo;
	/// <summary>
	/// Shared object returned by Instance, created when the type is first used. The constructor is
	/// public, so further objects, each with its own credentials and client, can also be created.
	/// </summary>
	private static WebService _instance = new WebService();
	/// <summary>
	/// Set by Dispose(bool) so the client is released only once.
	/// </summary>
	private bool disposed=false;
    #endregion
	public WebService()
	{
        this._SMSservice = new SMSservice30();
	}
    #region Externally visible events
    /// <summary>
    /// Informs about change in status
    /// </summary>
    public event EventDelegates.StatusEventHandler StatusChanged
    {
        // Synchronized makes add and remove lock on this object, so handlers attached from several
        // threads at once are all kept in the combined delegate.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            event_StatusChanged += value;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            event_StatusChanged -= value;
        }
    }
    #endregion
    #region Externally visible properties
    /// <summary>
	/// Gets the instance of communication with web service
	/// </summary>
	public static WebService Instance
	{
	    get
	    {
	        return _instance;
	    }
	}
    /// <summary>
	/// Gets or sets the authentification user name
	/// </summary>
	public string Jmeno
	{
		get { return _jmeno; }
		set { _jmeno = value; }
	}
    /// <summary>
    /// Gets or sets the authentification user password
    /// </summary>
    public string Heslo
    {
    	get { return _heslo; }
    	set { _heslo = value; }
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Performs login. Stores login and password for upcoming connections.
    /// </summary>
    /// <param name="login">Login name</param>
    /// <param name="pass">Password</param>
    /// <param name="kod">Verification code</param>
	/// <returns>Result of login attempt</returns>
    public StavPrihlaseni Login(string login, string pass, string kod)
	{
        StavPrihlaseni _stav = StavPrihlaseni.SpatneJmenoHeslo;
		try
		{
            // The version sent is the assembly version of whichever assembly called Login.
            // ChybovaZprava reports the file version instead.
            _stav = _SMSservice.Login(login, pass, kod, System.Reflection.Assembly.GetCallingAssembly().GetName().Version.ToString());
		}
		catch (Exception exception)
		{
            // Any exception raises a Chyba event and returns StavPrihlaseni.Chyba, so callers only
            // have to check the result.
            OnStatusChanged(UdalostTyp.Chyba, "Chyba při přihlašování uživatele: " + exception.Message);
            _stav = StavPrihlaseni.Chyba;
		}

		return _stav;
	}
    /// <summary>
    /// Authenticate user with login and password
    /// </summary>
    /// <param name="login"></param>
    /// <param name="pass"></param>
    /// <returns></returns>
    public string AuthTicket(string login, string pass)
    {
        string _ticket = null;
        try
        {
            // Returns null when the service throws. No event is raised, so a null ticket is the
            // only sign of failure.
            _ticket = _SMSservice.GetTicket(login, pass);
        }
        catch { }
        return _ticket;
    }

    /// <summary>
	/// Load the list of contact groups
	/// </summary>
	/// <returns>List of contact groups</returns>
	public List<ContactGroup> LoadCGroupList()
	{
	    try
	    {
            // Copies the returned array into a new list. An exception raises a Chyba event and
            // yields an empty list, so an empty result can mean no groups or a failure.
            return new List<ContactGroup>(_SMSservice.LoadCGroupList(_jmeno, _heslo));
        }
	    catch(Exception exception)
        {
            OnStatusChanged(UdalostTyp.Chyba, "Chyba při načítání skupin kontaktů: " + exception.Message);
		    return new List<ContactGroup>();
        }
	}
    /// <summary>
    /// Insert the new group of contacts
    /// </summary>
    /// <param name="nazev"></param>
    /// <param name="iconIndex"></param>
    /// <returns></returns>
    public ContactGroup NovaSkupinaKontaktu(string nazev, int iconIndex)
	{
        ContactGroup _nova = new ContactGroup();
		_nova.Nazev = nazev;
        _nova.IconIndex = iconIndex;
        try
		{
            // nastavi se i ID
			_nova.ID = _SMSservice.InsertContactGroup(_jmeno, _heslo, _nova);
			// Negative IDs are error codes. -2 raises a Chyba event, -1 raises a Varovani event,
			// and any other negative value, for example -3, returns null with no event.
			if (_nova.ID < 0)
			{
                if (_nova.ID == -2)
					OnStatusChanged(UdalostTyp.Chyba, "Chyba při vkládání skupiny kontaktů");
                if (_nova.ID == -1)
                    OnStatusChanged(UdalostTyp.Varovani, "Nejste přihlášen, nemůžete přidat skupinu kontaktů");
                return null;
			}
		}
		catch (Exception exception)
		{
            OnStatusChanged(UdalostTyp.Chyba, "Chyba při vkládání skupiny kontaktů: " + exception.Message);
			return null;
		}

		// The returned group carries the ID assigned by the service along with the given name and
		// icon.
		return _nova;
	}
	/// <summary>
	/// Update the existing group of contacts with the new name.
	/// </summary>
	/// <param name="id">Group identifier</param>
	/// <param name="nazev">The new name for the group</param>
	/// <param name="iconIndex">The new icon for the group</param>
	/// <returns>True, if it was successfully updated.</returns>
	public bool AktualizujSkupinuKontaktu(int id, string nazev, int iconIndex)
	{
		bool _ok = false;
		// The group is rebuilt from the arguments alone, so ID, name and icon are all sent as
		// given.
		ContactGroup _skupina = new ContactGroup();
		_skupina.ID = id;
		_skupina.Nazev = nazev;
        _skupina.IconIndex = iconIndex;

        try
		{
			// false comes either from the service itself or from a caught exception; only the
			// exception raises an event.
			_ok = _SMSservice.EditContactGroup(_jmeno, _heslo, _skupina);
		}
		catch (Exception exception)
		{
            OnStatusChanged(UdalostTyp.Chyba, "Chyba při ukládání skupiny kontaktů: " + exception.Message);
		}

		return _ok;
	}
	/// <summary>
	/// Deletes the contact group with specified ID and replace the group with the new ID for each contact that is member of this group.
	/// </summary>
	/// <param name="id">The ID of group to delete.</param>
	/// <param name="newID">The ID of new group.</param>
	/// <returns>True, if the group was successfully deleted.</returns>
	public bool SmazSkupinuKontaktu(int id, int newID)
	{
		bool _ok = false;
		
		try
		{
			// Members of group id are moved to newID in the same service call. The one-argument
			// overload deletes them instead.
			_ok = _SMSservice.DeleteContactGroup(_jmeno, _heslo, id, newID);
		}
		catch (Exception exception)
		{
            OnStatusChanged(UdalostTyp.Chyba, "Chyba při mazání skupiny kontaktů: " + exception.Message);
        }

		return _ok;
	}
    /// <summary>
    /// Deletes the contact group with specified ID and for each contact (which is member of the deleted group) are deleted too.
    /// </summary>
    /// <param name="id">The ID of group to delete.</param>
    /// <returns>True, if the group was successfully deleted.</returns>
    public bool SmazSkupinuKontaktu(int id)
    {
        bool _ok = false;

        try
        {
            // Removes the group together with its member contacts. On exception it raises a Chyba
            // event and returns false.
            _ok = _SMSservice.DeleteContactWithGroup(_jmeno, _heslo, id);
        }
        catch (Exception exception)
        {
            OnStatusChanged(UdalostTyp.Chyba, "Chyba při mazání skupiny kontaktů: " + exception.Message);
        }

        return _ok;
    }
	/// <summary>
	/// Loads the list of contacts from the web service.
	/// </summary>
	/// <returns>List of contacts.</returns>
	public Contact[] LoadCList()
	{
		try
		{
			return _SMSservice.LoadCList(_jmeno, _heslo);
		}
		catch (Exception exception)
		{
            OnStatusChanged(UdalostTyp.Chyba, "Chyba při načítání kontaktů: " + exception.Message);
			// Returns an empty array rather than null, so callers can iterate without a null
			// check.
			return new Contact[0];
		}
	}
	/// <summary>
	/// Insert the new contacts into the web service.
	/// </summary>
	/// <param name="kontakty">Contacts to insert.</param>
	public void VlozKontakty(ref Contact[] kontakty)
	{
		string chyba=null;

		try
		{
			// Because kontakty is passed by ref, the service call can replace the caller's array
			// with the one it returns. A non-empty returned string is an error reported by the
			// service. When an exception is thrown, chyba stays null, so each failure raises only
			// one event.
			chyba = _SMSservice.InsertContacts(_jmeno, _heslo, ref kontakty);
		}
		catch (Exception exception)
		{
            OnStatusChanged(UdalostTyp.Chyba, "Chyba při vkládání nových kontaktů: " + exception.Message);
		}
		if(!string.IsNullOrEmpty(chyba))
            OnStatusChanged(UdalostTyp.Chyba, "Chyba při vkládání nových kontaktů: " + chyba);
	}
	/// <summary>
	/// Updates the existing contacts with the new attributes.
	/// </summary>
	/// <param name="kontakty">Contacts to update.</param>
	public void AktualizujKontakty(ref Contact[] kontakty)
	{
		string chyba=null;

		try
		{
			// Same two failure paths as VlozKontakty: an exception or a non-empty returned string,
			// each raising one Chyba event.
			chyba = _SMSservice.UpdateContacts(_jmeno, _heslo, ref kontakty);
		}
		catch (Exception exception)
		{
			OnStatusChanged(UdalostTyp.Chyba, "Chyba při ukládání kontaktů: " + exception.Message);
		}
		if(!string.IsNullOrEmpty(chyba))
            OnStatusChanged(UdalostTyp.Chyba, "Chyba při ukládání kontaktů: " + chyba);
	}
	/// <summary>
	/// Deletes the contacts with the specified ID.
	/// </summary>
	/// <param name="kontaktyID">IDs of Contacts to delete.</param>
	/// <returns>True, if the contacts were successfully deleted.</returns>
	public bool SmazKontakty(int[] kontaktyID)
	{
		try
		{
			// Returns false on exception after a Chyba event.
			return _SMSservice.DeleteContacts(_jmeno, _heslo, kontaktyID);
		}
		catch (Exception exception)
		{
            OnStatusChanged(UdalostTyp.Chyba, "Chyba při mazání kontaktů: " + exception.Message);
			return false;
		}
	}
	/// <summary>
	/// Gets the photo of contact.
	/// </summary>
	/// <param name="id">Contact ID</param>
	/// <returns>BASE64 encoded photo</returns>
	public string DejFoto(int id)
	{
		try
		{
			// Any failure returns null with no event.
			return _SMSservice.DejFoto(_jmeno, _heslo, id);
		}
		catch(Exception)
		{
			return null;
		}
	}
    /// <summary>
    /// Updates photo for required contact.
    /// Image will be converted to thumbnail automatically
    /// </summary>
    /// <param name="id">ID of contact</param>
    /// <param name="fotoBase64">BASE64 encoded photo</param>
    /// <returns>Empty string if successfull, error otherwise</returns>
    public string UpdateFoto(int id, string fotoBase64)
    {
        try
        {
            return _SMSservice.UpdateFoto(_jmeno, _heslo, id, fotoBase64);
        }
        catch (Exception ex)
        {
            // The exception message takes the place of the service's error text, so any non-empty
            // result means the photo was not stored.
            return ex.Message;
        }
    }

    /// <summary>
    /// Increments sms count for specific gate and all gates of current user
    /// </summary>
    /// <param name="branaID">ID of gate</param>
    /// <param name="pocet">Number of succesfully sent sms to increment</param>
    public void IncStats(int branaID, int pocet)
    {
        // Failures are swallowed without an event, and the caller gets no sign that the count was
        // not stored.
        try { _SMSservice.IncStats(_jmeno, _heslo, branaID, pocet); }
        catch { }
    }
	/// <summary>
	/// Gets the credit for current account.
	/// </summary>
	/// <returns>current account credit</returns>
	public decimal GetKredit()
	{
		try
		{
			return _SMSservice.GetKredit(_jmeno, _heslo);
		}
		catch (Exception exception)
		{
			OnStatusChanged(UdalostTyp.Chyba, "Chyba při načítání kreditu: " + exception.Message);
			// -1 marks failure, so callers must treat a negative credit as an error rather than a
			// balance.
			return -1.0M;
		}
	}
    /// <summary>
    /// sends the e-mail message
    /// </summary>
    /// <param name="prijemce">e-mail address of recipient</param>
    /// <param name="zprava">body of message</param>
    /// <returns>True, when the e-mail was successfully sent.</returns>
    public bool PosliEmail(string prijemce, string zprava)
    {
        try
        {
            // Returns false on any exception, with no event.
            return _SMSservice.PosliEmail(_jmeno, _heslo, prijemce, zprava);
        }
        catch
        {
            return false;
        }
    }
    /// <summary>
    /// Sends the paid message to the web serice to be send as SMS.
    /// </summary>
    /// <param name="prijemce">The recipient's phone number.</param>
    /// <param name="zprava">The text of message.</param>
    /// <returns>PlacenaZprava object</returns>
    public PlacenaZprava PosliPlacenouBezDorucenky(string prijemce, string zprava)
	{
		try
		{
            // On any exception, returns a new PlacenaZprava with Stav set to Chyba and every other
            // field at its default. Callers should check Stav before reading the rest.
            return _SMSservice.PosliPlacenouBezDorucenky(_jmeno, _heslo, prijemce, zprava);
		}
        catch { return new PlacenaZprava() { Stav = StavOdeslaniZpravy.Chyba }; }
	}

    /// <summary>
    /// Sends the paid message to the web serice to be send as SMS.
    /// </summary>
    /// <param name="prijemce">The recipient's phone number.</param>
    /// <param name="zprava">The text of message.</param>
    /// <returns>PlacenaZprava object</returns>
    public PlacenaZprava PosliPlacenouSDorucenkou(string prijemce, string zprava)
    {
        try
        {
            // Same fallback as PosliPlacenouBezDorucenky: only Stav is set, to Chyba.
            return _SMSservice.PosliPlacenouSDorucenkou(_jmeno, _heslo, prijemce, zprava);
        }
        catch
        {
            return new PlacenaZprava() { Stav = StavOdeslaniZpravy.Chyba };
        }
    }
    /// <summary>
    /// Reports and error to the WebService.
    /// </summary>
    /// <param name="ex">Exception which caused an error</param>
    /// <param name="popis">Description</param>
    /// <returns></returns>
    public bool ChybovaZprava(Exception ex, string popis)
    {
        try
        {
            // A non-empty _jmeno selects the logged variant, which also sends the credentials;
            // otherwise the report is anonymous. Both send the whole exception chain from
            // innerExceptionString and the file version of the calling assembly's file. Any
            // failure while building or sending the report returns false.
            if (!string.IsNullOrEmpty(_jmeno))
                return _SMSservice.ErrorMessageLogged(innerExceptionString(ex),
                    popis, _jmeno, _heslo, System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetCallingAssembly().Location).FileVersion.ToString());
            else
                return _SMSservice.ErrorMessage(innerExceptionString(ex),
                    popis, System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetCallingAssembly().Location).FileVersion.ToString());
        }
        catch { return false; }
    }
	/// <summary>
	/// Gets the information wheter the message has been succesfully delivered to the recipient.
	/// </summary>
	/// <param name="smsID">ID of message sent as SMS</param>
	/// <returns>Delivery state of the message.</returns>
	public StavDoruceniZpravy DorucenkaPlaceneZpravy(string smsID)
	{
        try
        {
            // Returns Chyba on any exception, with no event.
            return _SMSservice.DorucenkaPlaceneZpravy(_jmeno, _heslo, smsID);
        }
        catch
        {
            return StavDoruceniZpravy.CHYBA;
        }
	}
    /// <summary>
    /// Gets the answers given to the popular messages
    /// </summary>
    /// <param name="smsIDs"></param>
    /// <returns></returns>
    public OdpovedNaZpravu[] DejOdpovedi(string[] smsIDs)
    {
        try
        {
            // Failure yields null, so callers must check for null before iterating.
            return _SMSservice.DejOdpovedi(_jmeno, _heslo, smsIDs);
        }
        catch (Exception)
        {
            return null;
        }
    }

	/// <summary>
	/// Gets the registration result. The application should call this method in given intervals 
	/// when it is not registered to retrieve the results.
	/// </summary>
	/// <param name="cpuID">Identifier of the device that requests the registration</param>
	/// <param name="verze">The version of application</param>
    /// <param name="varSymbol">Variable symbol of the order of registration of the app</param>
    /// <returns>Object that contains the results of registration request on the server.</returns>
	public RegistrationResult GetRegistrationResult(string cpuID, string verze, int varSymbol)
	{
		// Only the computer identifier and the version go into the request object. varSymbol is
		// sent as a separate argument.
		RegistrationRequest request=new RegistrationRequest();
		request.ComputerIdentifier = cpuID;
        request.Verze = verze;
        try
        {
            return _SMSservice.GetRegistrationResult(_jmeno, _heslo, request, varSymbol);
        } catch(Exception ex) {
            // Failures come back as a result with State Chyba and the exception message in Data,
            // so a caller polling this method keeps getting a result and never an exception.
            return new RegistrationResult() { State = RegistrationState.Chyba, Data = ex.Message };
        }
	}
    /// <summary>
    /// Gets the links for gates
    /// </summary>
    /// <returns>An object with URL for several application gates</returns>
    public Odkazy DejOdkazy()
    {
        try
        {
            // Sends no credentials, so it works before login. Returns null on failure.
            return _SMSservice.DejOdkazy();
        }
        catch
        {
            return null;
        }
    }
    /// <summary>
    /// Gets the list of Ids of global gates.
    /// </summary>
    /// <returns>A list of gate IDs</returns>
    public int[] GetPublicGates()
    {
        // This call has no try/catch, so service and network exceptions reach the caller.
        return _SMSservice.GetPublicGates();
    }
    /// <summary>
    /// Gets the informaton about logged user tariff
    /// </summary>
    /// <returns></returns>
    public Tarif InformaceOTarifu()
    {
        try
        {
            return _SMSservice.InformaceOTarifu(_jmeno, _heslo);
        }
        catch { }
        // Fallback tariff returned after any failure: Nazev is Chyba and every price is 9999. No
        // event is raised.
        return new Tarif()
        {
            CenaSMSBezDorucenky = new decimal(9999),
            CenaSMSSDorucenkou = new decimal(9999),
            Nazev = "Chyba",
            Pausal = new decimal(9999)
        };

    }
    #endregion
    #region Private methods
    private void OnStatusChanged(UdalostTyp typUdalosti, string status)
    {
        // Handlers receive the event type, null as the second argument, and the message. With no
        // handler attached, the message is dropped. The delegate is read once, so a handler
        // removed meanwhile on another thread cannot leave it null.
        EventDelegates.StatusEventHandler handler = event_StatusChanged;
        if (handler != null)
            handler(typUdalosti, null, status);
    }
    public string innerExceptionString(Exception ex)
    {
        // Builds text from the exception's type, message, stack trace and source, then recurses
        // into InnerException. For example, an exception with one inner exception yields two such
        // blocks joined by an "Inner exception:" header surrounded by blank lines.
        string se = "Exception type: " + ex.GetType().FullName + "\n";
        se += "Message: " + ex.Message + "\n";
        se += "StackTrace: " + ex.StackTrace + "\n";
        se += "Source: " + ex.Source;
        if (ex.InnerException != null)
        {
            se += "\n\nInner exception:\n\n" + innerExceptionString(ex.InnerException);
        }
        return se;
    }
	
	private void Dispose(bool disposing)
    {
        // Only the first call releases the client. Because Instance hands out one shared object,
        // disposing it affects every user of Instance.
        if(!this.disposed)
        {
            // If disposing equals true, dispose all managed
            // and unmanaged resources.
            if(disposing)
            {
                // Dispose managed resources.
                if(_SMSservice!=null)
                {
                    _SMSservice.Dispose();
                    // With the client null, later calls on this object fail inside their try
                    // blocks and return their fallback values. GetPublicGates has no try block and
                    // throws instead.
                    _SMSservice=null;
                }
            }

        }
        disposed = true;         
    }
    #endregion

    #region IDisposable Members
    public void Dispose()
    {
		Dispose(true);
		GC.SuppressFinalize(this);
    }
    #endregion
}
}
