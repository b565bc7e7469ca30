namespace DSS.FileOperationLib
{
    /// <summary>
    /// IXLҊǎsʒm̃f
    /// </summary>
    /// <param name="sender">CxgɎ؂ĎgpB</param>
    /// <param name="e">IXLҊǔosۃf[^</param>
    public delegate void DeviceStatusChangedEventHandler(object sender, DeviceStatusChangeEventArgs e);

    /// <summary>
    /// IXŎsꂽtH_̏Ԃύꍇɒʒmf
    /// </summary>
    /// <param name="sender">CxgɎ؂ĎgpB</param>
    /// <param name="e">IXLҊǔosۃf[^</param>
    public delegate void DeviceFolderStatusChangedEventHandler(object sender, DeviceFolderStatusChangedEventArgs e);

    /// <summary>
    /// Notifies that an asynchronous command has completed.
    /// </summary>
    /// <param name="sender">The event source.</param>
    /// <param name="e">The completion data.</param>
    public delegate void AsyncCommandCompletedEventHandler(object sender, AsyncCommandCompletedEventArgs e);

    /// <summary>
    /// Notifies that an asynchronous command has started.
    /// </summary>
    /// <param name="sender">The event source.</param>
    /// <param name="e">The start data.</param>
    public delegate void AsyncCommandStartedEventHandler(object sender, AsyncCommandStartedEventArgs e);
}
