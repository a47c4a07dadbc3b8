namespace Facebook.Unity
{
    /// <summary>
    /// Contains names of the standard parameters for AppEvents.
    /// </summary>
    public static class AppEventParameterName
    {
        /// <summary>
        /// Param key specifies an ID for the item being logged. 
        /// Such IDs usually exist in the parameter <see cref="Facebook.Unity.AppEventParameterName.ContentType"/>.
        /// </summary>
        public const string ContentID = "fb_content_id";

        /// <summary>
        /// Param key specifies a generic category that content being logged belongs to. 
        /// For example, an app with two categories of products, Games and Furniture, 
        /// might log ContentType as either “Games” or “Furniture” respectively for the 
        /// <see cref="Facebook.Unity.AppEvents.LogPurchase"/>, <see cref="Facebook.Unity.AppEvents.LogViewedContent"/>, 
        /// and <see cref="Facebook.Unity.AppEvents.LogAddedToCart"/> events.
        /// </summary>
        public const string ContentType = "fb_content_type";

        /// <summary>
        /// Param key specifies currency used for logged events as an
        /// <a href="http://en.wikipedia.org/wiki/ISO_4217" title="http://en.wikipedia.org/wiki/ISO_4217">ISO-4217 currency code</a> e.g. "USD", "EUR", "GBP", etc. If 
        /// no currency is specified, the logged events will be assumed to be in USD.
        /// </summary>
        public const string Currency = "fb_currency";

        /// <summary>
        /// Param key specifies a description appropriate for the event being logged. 
        /// e.g. in the <see cref="Facebook.Unity.AppEvents.LogAchievedLevel"/> event, 
        /// this parameter could be used to indicate the name of the level achieved.
        /// </summary>
        public const string Description = "fb_description";

        /// <summary>
        /// Param key specifies the level achieved in a <see cref="Facebook.Unity.AppEvents.LogAchievedLevel"/> event.
        /// </summary>
        public const string Level = "fb_level";

        /// <summary>
        /// Param key specifies the maximum rating available for the <see cref="Facebook.Unity.AppEvents.LogRated"/> event. E.g. "5", "10", "100", etc.
        /// </summary>
        public const string MaxRatingValue = "fb_max_rating_value";

        /// <summary>
        /// Param key specifies how many items are being processed for an <see cref="Facebook.Unity.AppEvents.LogInitiatedCheckout"/> 
        /// or <see cref="Facebook.Unity.AppEvents.LogPurchase"/> event.
        /// </summary>
        public const string NumItems = "fb_num_items";

        /// <summary>
        /// Param key specifies whether payment info is available for the 
        /// <see cref="Facebook.Unity.AppEvents.LogInitiatedCheckout"/> event. “0” indicates “false”, “1” 
        /// indicates “true”.
        /// </summary>
        public const string PaymentInfoAvailable = "fb_payment_info_available";

        /// <summary>
        /// Param key specifies method user has successfully registered with. E.g. "Email", "Facebook", "Twitter", etc.
        /// </summary>
        public const string RegistrationMethod = "fb_registration_method";

        /// <summary>
        /// Param key specifies the string provided by the user for a search operation.
        /// This is used in the <see cref="Facebook.Unity.AppEvents.LogSearched"/> event.
        /// </summary>
        public const string SearchString = "fb_search_string";

        /// <summary>
        /// Param key specifies whether the activity being logged about was successful or not.
        /// “0” indicates “false”, “1” indicates “true”. This is used in the  
        /// <see cref="Facebook.Unity.AppEvents.LogUnlockedAchievement"/>, <see cref="Facebook.Unity.AppEvents.LogCompletedTutorial"/>,
        /// and <see cref="Facebook.Unity.AppEvents.LogCompletedRegistration"/> events.
        /// </summary>
        public const string Success = "fb_success";
    }

}
