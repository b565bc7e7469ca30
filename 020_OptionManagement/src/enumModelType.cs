namespace OptionManagement
{
    /// <summary>
    /// uiModelType の値（1:DM(DS) 2:TM）
    /// </summary>
    public enum enumModelType
    {
        DS = ModuleType.typeDM,
        DM = ModuleType.typeDM,
        TM = ModuleType.typeTM
    }
}
