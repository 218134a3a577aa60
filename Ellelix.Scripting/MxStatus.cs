namespace ElleLix.Scripting
{
	/// <summary>
	/// The status of a write to an attribute, as WriteStatus answers it.
	/// </summary>
	public enum MxStatus
	{
		MxStatusSuccess = 0
	}
}
