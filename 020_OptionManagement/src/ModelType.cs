namespace OptionManagement
{
    /// <summary>
    /// uiModelType の値（1:DM 2:TM）
    /// </summary>
    public enum ModelType
    {
        DM = ModuleType.typeDM,
        TM = ModuleType.typeTM
    }
}
