namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum that represents mediation user gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Values follow declaration order: Unknown 0, Male 1, Female 2.
        /// </summary>
        Unknown,
        Male,
        Female,
    }
}
