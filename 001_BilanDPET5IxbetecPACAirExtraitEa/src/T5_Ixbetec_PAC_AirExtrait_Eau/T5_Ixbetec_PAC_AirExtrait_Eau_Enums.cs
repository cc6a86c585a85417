/*
 * Defines the option lists for a heat pump component that draws from a mix of extracted and
 * outdoor air. Each member carries two attributes: a CSTB_Data_Enum display label, and an XmlEnum
 * string equal to the member's own number. As a result, XML serialization writes and reads the
 * digit rather than the member name.
 */
using System.Xml.Serialization;
using System.ComponentModel.Composition;
using CSTB_Data;

namespace T5_Ixbetec_PAC_AirExtrait_Eau
{
    /// <summary>
    /// How source temperature limits stop the unit: 0 applies no limit, 1 stops only when both
    /// source temperatures reach their limits together, and 2 stops as soon as either one does.
    /// </summary>
    public enum E_Lim_T
    {
        [CSTB_Data_Enum("Pas de limite des températures de sources")]
        [XmlEnum("0")]
        Pas_de_limite = 0,
        [CSTB_Data_Enum("Arrêt sur les limites des deux température de source simultanément")]
        [XmlEnum("1")]
        Limite_sur_Tmax_et_Tmin = 1,
        [CSTB_Data_Enum("Arrêt sur la limite de l'une ou l'autre température de source")]
        [XmlEnum("2")]
        Limite_sur_Tmax_ou_Tmin = 2
    }

    /// <summary>
    /// Status of a performance value, from certified through justified to declared.
    /// </summary>
    public enum E_Valeur_Certifie_Justifiee_Declaree
    {
        [CSTB_Data_Enum("Valeur certifiée")]
        [XmlEnum("0")]
        Valeur_Certifiee = 0,
        [CSTB_Data_Enum("Valeur justifiée")]
        [XmlEnum("1")]
        Valeur_Justifiee = 1,
        [CSTB_Data_Enum("Valeur déclarée")]
        [XmlEnum("2")]
        Valeur_Declaree = 2
    }

    public enum E_Emetteur
    {
        /// <summary>
        /// Sans_objet has no display label, unlike the other emitter types.
        /// </summary>
        [XmlEnum("0")]
        Sans_objet = 0,
        [CSTB_Data_Enum("Plancher et plafond chauffant ou rafraichissant intégrés au bâti d'inertie forte")]
        [XmlEnum("1")]
        Plancher_et_plafond_chauffant_ou_rafraichissant_integres_au_bati_inertie_forte = 1,
        [CSTB_Data_Enum("Radiateurs, plafonds chauffants ou rafraichissant d'inertie moyenne")]
        [XmlEnum("2")]
        Radiateurs_et_plafonds_chauffants_ou_rafraichissant_d_inertie_moyenne = 2,
        [CSTB_Data_Enum("Ventilo-convecteurs, plafonds chauffants ou rafraichissant d'inertie faible")]
        [XmlEnum("3")]
        VCV_plafonds_chauffants_ou_rafraichissant_d_inertie_faible = 3,
        [CSTB_Data_Enum("Systèmes à air")]
        [XmlEnum("4")]
        systemes_a_air = 4
    }

    /// <summary>
    /// Each member's list is the previous member's list plus one temperature, so the member number
    /// equals the count of temperatures listed. For example, 3 covers 20, 7 and 2 °C.
    /// </summary>
    public enum E_Temperatures_Amont_AirExtraitExterieur_Eau 
    {
        [XmlEnum("0")]
        Sans_objet = 0,
        [CSTB_Data_Enum("20 °C")]
        [XmlEnum("1")]
        Vingt_celsius = 1,
        [CSTB_Data_Enum("20 °C, 7 °C")]
        [XmlEnum("2")]
        Vingt_sept_celsius = 2,
        [CSTB_Data_Enum("20 °C, 7 °C, 2 °C")]
        [XmlEnum("3")]
        Vingt_sept_deux_celsius = 3,
        [CSTB_Data_Enum("20 °C, 7 °C, 2 °C, 12 °C")]
        [XmlEnum("4")]
        Vingt_sept_deux_douze_celsius = 4,
        [CSTB_Data_Enum("20 °C, 7 °C, 2 °C, 12 °C, 25 °C")]
        [XmlEnum("5")]
        Vingt_sept_deux_douze_vingtcinq_celsius = 5,
        [CSTB_Data_Enum("20 °C, 7 °C, 2 °C, 12 °C, 25 °C, -7 °C")]
        [XmlEnum("6")]
        Vingt_sept_deux_douze_vingtcinq_moinssept_celsius = 6,
        [CSTB_Data_Enum("20 °C, 7 °C, 2 °C, 12 °C, 25 °C, -7 °C, -15 °C")]
        [XmlEnum("7")]
        Vingt_sept_deux_douze_vingtcinq_moinssept_moinsquinze_celsius = 7,
    }

    /// <summary>
    /// Same cumulative pattern as above, starting from 7 °C. Aucune (0) lists no temperature.
    /// </summary>
    public enum E_Temperatures_Amont_Air_Exterieur_Eau_Ecs
    {
        [XmlEnum("0")]
        Aucune = 0,
        [CSTB_Data_Enum("7°C")]
        [XmlEnum("1")]
        Sept_celsius = 1,
        [CSTB_Data_Enum("7°C, 2°C")]
        [XmlEnum("2")]
        Sept_Deux_celsius = 2,
        [CSTB_Data_Enum("7°C, 2°C, 20°C")]
        [XmlEnum("3")]
        Sept_Deux_Vingt_Celsius = 3,
        [CSTB_Data_Enum("7°C, 2°C; 20°C, -7°C")]
        [XmlEnum("4")]
        Sept_Deux_Vingt_MoinsSept_Celsius = 4,
        [CSTB_Data_Enum("7°C, 2°C, 20°C, -7°C, 35°C")]
        [XmlEnum("5")]
        Sept_Deux_Vingt_MoinsSept_TrenteCinq_Celsius = 5,
    }
}
