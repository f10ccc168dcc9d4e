namespace DorsaRio.Enums
{
    /// <summary>
    /// XAdES commitment types (ETSI TS 101 903, CommitmentTypeIndication) that a signature commitment names.
    /// </summary>
    public enum SignatureCommitmentType
    {
        ProofOfOrigin,
        ProofOfReceipt,
        ProofOfDelivery,
        ProofOfSender,
        ProofOfApproval,
        ProofOfCreation
    }
}
