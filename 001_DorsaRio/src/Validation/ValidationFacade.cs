/*
 * Static entry points that validate a content's document through three different engines: a
 * CadesSigner with default options, a SignatureFactory with timestamp signature settings, and a
 * XadesSigner with Signing2 settings. None of the static methods read the instance content held by
 * the getter and setter.
 */
using CymeLor.Globals;
using DorsaRio;
using DorsaRio.Interfaces;
using Signing2;
using App.TimeStamp.Settings;

namespace Validation;

internal class ValidationFacade
{
    private IContent _Content;
    public IContent GetContent()
    {
        return _Content;
    }

    public void SetContent(IContent content)
    {
        _Content = content;
    }

    public static IValidationResult Validate(IContent content, ValidationParameters validationParameters)
    {
        CadesSigner signer = new CadesSigner(new SignatureOptions());
        return signer.Validate(content.GetDocument(), validationParameters);
    }

    public static IValidationResult ValidateDefault(IContent content)
    {
        // Takes no validation parameters, so the factory's own settings drive the processing.
        SignatureFactory factory = new SignatureFactory(new App.TimeStamp.Settings.SignatureSettings());
        return factory.Process(content.GetDocument());
    }

    public static IValidationResult ValidateWithParameters(IContent content, ValidationParameters validationParameters)
    {
        XadesSigner signer = new XadesSigner(new Signing2.SignatureSettings());
        return signer.Validate(content.GetDocument(), validationParameters);
    }
}
