namespace core
{
/// <summary>
/// The SMS Web Service utilizes HTTP protocol for communication.
/// </summary>
public sealed class ProtocolType
{
    private ProtocolType()
    {
    }

    /// <summary>
    /// Default HTTP protocol.
    /// </summary>
    public const string Http  = "http://";
	/// <summary>
	/// Secured HTTPS protocol.
	/// </summary>
    public const string Https = "https://";
}
}
