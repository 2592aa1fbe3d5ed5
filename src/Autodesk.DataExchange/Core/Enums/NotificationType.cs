namespace Autodesk.DataExchange.Core.Enums
{
    /// <summary>
    /// Notification type to provide user information about notification
    /// </summary>
    public enum NotificationType
    {
        /// <summary>
        /// Values step by 0x10 and are not flags. None is 0, so default(NotificationType) is None.
        /// </summary>
        None = 0x00000000,
        Error = 0x00000010,
        Question = 0x00000020,

        //
        // Exclamation uses the MB_ICONEXCLAMATION value of 0x30.
        //
        Exclamation = 0x00000030,

        //
        // Information uses the MB_ICONINFORMATION value of 0x40.
        //
        Information = 0x00000040,

        //
        // Hand uses the MB_ICONHAND value of 0x50.
        //
        Hand = 0x00000050,

        //
        // Stop uses the MB_ICONSTOP value of 0x60.
        //
        Stop = 0x00000060,

        //
        // Asterisk uses the MB_ICONASTERISK value of 0x70.
        //
        Asterisk = 0x00000070,

        //
        // Warning uses the MB_ICONWARNING value of 0x80.
        //
        Warning = 0x00000080,

        // Names the older WPF connector UI (007) uses for its information and success notices.
        Info = Information,
        /// <summary>
        /// Info and SuccessNotification equal Information (0x40), so they cannot be told apart at
        /// run time.
        /// </summary>
        SuccessNotification = Information,
    }
}
