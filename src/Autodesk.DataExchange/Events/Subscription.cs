namespace Autodesk.DataExchange.Events
{
    /// <summary>
    /// Subscription class to represent the subscription response from the API.
    /// </summary>
    internal class Subscription
    {
        /// <summary>
        /// Gets or sets the subscription identifier.
        /// The unique identifier for the subscription.
        /// </summary>
        /// <value>
        /// The subscription identifier.
        /// </value>
        public string? SubscriptionID { get; set; }

        /// <summary>
        /// Gets or sets the entity urn.
        /// The URN of the entity that the subscription is for.
        /// </summary>
        /// <value>
        /// The entity urn.
        /// </value>
        public string? EntityUrn { get; set; }

        /// <summary>
        /// Gets or sets the type of the event.
        /// The type of event that the subscription is for.
        /// </summary>
        /// <value>
        /// The type of the event.
        /// </value>
        public string? EventType { get; set; }

        /// <summary>
        /// Gets or sets the protocol.
        /// The protocol used to communicate with the subscription.
        /// </summary>
        /// <value>
        /// The protocol.
        /// </value>
        public string? Protocol { get; set; }

        /// <summary>
        /// Gets or sets the channel.
        /// The channel used to communicate with the subscription.
        /// </summary>
        /// <value>
        /// The channel.
        /// </value>
        public string? Channel { get; set; }

        /// <summary>
        /// Gets or sets the created.
        /// The date and time that the subscription was created.
        /// </summary>
        /// <value>
        /// The created.
        /// </value>
        public string? Created { get; set; }

        /// <summary>
        /// Gets or sets the created by.
        /// The user that created the subscription.
        /// </summary>
        /// <value>
        /// The created by.
        /// </value>
        public string? CreatedBy { get; set; }

        /// <summary>
        /// Gets or sets the client identifier.
        /// The client that created the subscription.
        /// </summary>
        /// <value>
        /// The client identifier.
        /// </value>
        public string? ClientID { get; set; }

        /// <summary>
        /// Gets or sets the user identifier.
        /// The user that created the subscription.
        /// </summary>
        /// <value>
        /// The user identifier.
        /// </value>
        public string? UserID { get; set; }

        /// <summary>
        /// Gets or sets the updated.
        /// The date and time that the subscription was last updated.
        /// </summary>
        /// <value>
        /// The updated.
        /// </value>
        public string? Updated { get; set; }

        /// <summary>
        /// Gets or sets the updated by.
        /// The user that last updated the subscription.
        /// </summary>
        /// <value>
        /// The updated by.
        /// </value>
        public string? UpdatedBy { get; set; }

        /// <summary>
        /// Gets or sets the subscription expiry.
        /// The date and time that the subscription will expire.
        /// </summary>
        /// <value>
        /// The subscription expiry.
        /// </value>
        public string? SubscriptionExpiry { get; set; }

        /// <summary>
        /// Gets or sets the hook token.
        /// The token used to authenticate the subscription.
        /// </summary>
        /// <value>
        /// The hook token.
        /// </value>
        public string? HookToken { get; set; }

    }
}
