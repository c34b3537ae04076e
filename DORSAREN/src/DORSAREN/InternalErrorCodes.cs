namespace DORSAREN
{
	public enum InternalErrorCodes
	{
		// Comunication error with the bill acceptor.
		COMMS_ERROR_TIMEOUT = 1000,
		// The bill acceptor was RESET after power on.
		RESET_ON_POWER_ON = 1001
	}
}
