using System;
using System.Collections.Generic;
using CymeLorApp;

namespace Pairs
{
    internal partial class Bootstrapper
    {
        // The slot sessions and the certificates-loaded event in the form their callers use.
        public static IDictionary<string, SlotSession> GetSlotSessions() => SlotSessions;

        public static void AddCertificatesLoaded(EventHandler handler) => CertificatesLoaded += handler;
    }
}
