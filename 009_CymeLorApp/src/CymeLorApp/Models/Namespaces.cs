// Namespace named by a using in JaldeliaServerGate.cs; no type of it is used.
namespace CymeLor.Globals.Models { }
