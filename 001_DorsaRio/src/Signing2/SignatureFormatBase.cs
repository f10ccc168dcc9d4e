namespace Signing2;

internal abstract class SignatureFormatBase : Validation.w
{
	private readonly a parameters;

	public a Parameters
	{
		get
		{
			return parameters;
		}
		init
		{
			parameters = value;
		}
	}

	protected SignatureFormatBase()
	{
	}
}
