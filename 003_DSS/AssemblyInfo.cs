using System.Runtime.CompilerServices;

// The suite's tests reach the internal classes of the 003 libraries (DictationXML, FileOperationProcessor ...).
[assembly: InternalsVisibleTo("DSSSuite.Tests")]
