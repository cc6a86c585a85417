namespace THCEX_ENUM
{
    // Codes d'usage de zone (ZONE.Usage) : 1 maison individuelle, 2 logement collectif
    public enum THC_TYPE_USAGE
    {
        /// <summary>
        /// Codes start at 1, so zero matches neither usage.
        /// </summary>
        MAISON = 1,
        APPARTEMENT = 2
    }
}
