/*
 * ISignatureApplier implementation holding signature options; its constructor does nothing.
 */
using Validation;

namespace Signing2;

internal partial class SignatureProfileHandler : ISignatureApplier
{
    private App.TimeStamp.Settings.SignatureOptions options;

    public SignatureProfileHandler()
	{
	}
}
