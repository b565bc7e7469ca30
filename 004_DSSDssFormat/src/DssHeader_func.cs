namespace DSS.DssFormat
{
    /// <summary>
    /// Prototype of progress callback function
    /// </summary>
    /// <param name="progress">Progressing percent</param>
    /// <param name="param">Pointer to buffer user provide</param>
    /// <returns>Retrun 0 require cancel action</returns>
    public delegate byte DssProgressFunc(int progress, int param);
}
