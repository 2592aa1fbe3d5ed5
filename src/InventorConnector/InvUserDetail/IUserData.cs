namespace InventorConnector.InvUserDetail
{
    /// <summary>
    /// The Autodesk user signed in to Inventor.
    /// </summary>
    public interface IUserData
    {
        /// <summary>
        /// Returns the user name.
        /// </summary>
        string User { get; }

        /// <summary>
        /// Trigger login prompt.
        /// </summary>
        /// <returns>True: if logged in user/false: not logged in user.</returns>
        bool Login();
    }
}
