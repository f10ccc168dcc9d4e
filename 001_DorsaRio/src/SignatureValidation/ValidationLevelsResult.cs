/*
 * Records two validation outcomes besides the base's level-reached one: Slot() returns the first,
 * GetSecondLevel() the second.
 */
using Validation;
#nullable disable
namespace SignatureValidation
{
  internal class ValidationLevelsResult : SlotHolderBase
  {
    private readonly SignatureValidationOutcome firstLevel;
    private readonly SignatureValidationOutcome secondLevel;

    /// <summary>
    /// Either level may be null, as in SignatureValidator3's placeholder, which passes null for
    /// both.
    /// </summary>
    public ValidationLevelsResult(SignatureValidationOutcome levelReached, SignatureValidationOutcome firstLevel, SignatureValidationOutcome secondLevel)
      : base(levelReached)
    {
      this.firstLevel = firstLevel;
      this.secondLevel = secondLevel;
    }

    public virtual SignatureValidationOutcome Slot() => this.firstLevel;

    public virtual SignatureValidationOutcome GetSecondLevel() => this.secondLevel;
  }
}
