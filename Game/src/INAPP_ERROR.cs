/// <summary>
/// Purchase error codes numbered from zero; MAX comes after them, so it equals their count, 5.
/// </summary>
public enum INAPP_ERROR
{
	SKErrorUnknown,
	SKErrorClientInvalid,
	SKErrorPaymentCancelled,
	SKErrorPaymentInvalid,
	SKErrorPaymentNotAllowed,
	MAX
}
