/*
 * Two-valued internal marker; Supported is 0, so default values read as Supported.
 */
namespace DSS.FileOperationLib.FolderAttributes
{
	internal enum SupportKind
	{
		Supported,
		NotSupported
	}
}
