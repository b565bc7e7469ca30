namespace DSS.FileOperationLib
{
	/// <summary>
	/// オプションの機種種別 (IOptionManager.uiModelType): 1 録音側(DM)、2 ワークステーション(TM)
	/// </summary>
	internal enum ModelType : uint
	{
		Recorder = 1,
		WorkStation = 2
	}
}
