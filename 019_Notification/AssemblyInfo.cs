using System.Runtime.CompilerServices;

// The suite's tests drive the notification classes (internal) directly.
[assembly: InternalsVisibleTo("DSSSuite.Tests")]
