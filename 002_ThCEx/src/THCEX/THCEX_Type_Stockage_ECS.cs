namespace THCEX
{
    // Codes THCEX_STOCKAGE_ECS.Type_stockage (les echangeurs sont 5 et 6, cf. NoyauGenerateur)
    public enum THCEX_Type_Stockage_ECS
    {
        /// <summary>
        /// Codes start at 1, so a default zero value matches no storage type.
        /// </summary>
        Tstock_BALLON_Classe_ErP_ISOLATION_STANDARD = 1,
        Tstock_BALLON_Classe_ErP_ISOLATION_AMELIOREE = 2,
        Tstock_BALLON_Classe_ErP_ISOLATION_HAUTE_PERFORMANCE = 3,
        Tstock_PREPARATEUR_ECS = 4,
        Tstock_ECHANGEUR_INSTANTANE = 5,
        Tstock_ECHANGEUR_SEMI_INSTANTANE = 6
    }
}
