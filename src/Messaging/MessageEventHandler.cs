namespace ZenviRex.LocalizationLibrary.Messaging
{
    /// <summary>
    /// Message event handler
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    internal delegate void MessageEventHandler(object sender, MessageEventArgs e);
}
