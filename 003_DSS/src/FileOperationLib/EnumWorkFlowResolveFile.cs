namespace DSS.FileOperationLib
{
	/// <summary>
	/// 同名ファイルの自動名前変更 (CfgWfGeneral.uiResolveFilename)
	/// </summary>
	internal enum EnumWorkFlowResolveFile
	{
		OFF = 0,
		ON = 1
	}
}
