/*
 * Holds one process-wide registration flag. The private constructor leaves only the static
 * IsRegistered property usable.
 */
namespace core
{
public sealed class ApplicationClass
{
    private static bool _isRegistered = false;
    public static bool IsRegistered
    {
        get{ return _isRegistered; }
        set{ _isRegistered = value; }
    }
	private ApplicationClass()
	{
	}
}
}
