namespace Autodesk.DataExchange.SchemaObjects.Assets
{
    /// <summary>
    /// Represent Asset Status
    /// </summary>
    /// <example>Inside <see cref="BaseAsset"/>, Status = Status.Created"/></example>
    /// <remarks>Refer SchemaDefinition.Json exchange-dependencies.AssetStatus</remarks>
    internal enum Status
    {
        /// <summary>
        /// Values start at 1, so default(Status) is 0 and matches no member.
        /// </summary>
        Created = 1,
        Modified = 2,
        Deleted = 3,
        /// <summary>
        /// Each Local value is its plain counterpart plus 3, for example Created 1 and CreatedLocal
        /// 4.
        /// </summary>
        CreatedLocal = 4,
        ModifiedLocal = 5,
        DeletedLocal = 6,
        NoChange = 7,
    }
}
