namespace qualeTix
{
    /// <summary>
    /// Dispatcher states.
    /// </summary>
    internal enum DispatcherState
    {
        Stopped,
        Running,
        Paused,
        Stopping
    }
}
