namespace g4gui.Types.DeviceStatus
{
    /// <summary>
    /// Numbered as StatusBarViewModel.ConnectionStateGlyphLookup is indexed.
    /// </summary>
    public enum ConnectionStates
    {
        DISCONNECTED = 0,
        CONNECTING,
        DEVICE_OPENED
    }
}
