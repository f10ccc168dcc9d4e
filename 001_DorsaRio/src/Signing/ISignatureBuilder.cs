/*
 * Declares internal contracts for building signatures: a builder returns the new document plus an
 * optional collection of builders to delete, alongside a read-write Enabled toggle and a log entry
 * with a level and a message.
 */
using DorsaRio.Enums;
using System.Collections.Generic;
using DorsaRio.Interfaces;
using DorsaRio;
using Validation;
using System.Collections.Concurrent;

namespace Signing;

interface ISignatureBuilder
{
    SignatureType SignatureKind { get; }

    (ICymeLorDocument document, ICollection<ISignatureBuilder>? deleteSigners) BuildSignature(ICymeLorDocument content, ICymeLorDocument signature, SignatureParameters parameters, SignatureType signatureType, IReportBuilder reportBuilder, bool flag = false);
}

interface IToggle
{
    bool Enabled
    {
        get;
        set;
    }
}

interface ILogEntry
{
    LogLevel Level { get; }

    string Message { get; }
}
