using System.Runtime.InteropServices;

namespace THCEX
{
    /// <summary>
    /// COM class with a dual class interface, created by name through its ProgId. Adding, removing
    /// or reordering public members changes the generated interface, so early-bound COM clients
    /// must be rebuilt.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("THCEX_GROUPE")]
    public class THCEX_GROUPE
    {
        /// <summary>
        /// A parameterless public constructor is required for creation through COM. It leaves all
        /// six collection properties null.
        /// </summary>
        public THCEX_GROUPE()
        { }

        /// <summary>
        /// Nom-->req base  lpsz
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// type groupe /TabList_ OUI_NON_/
        /// </summary>
        public int TypeGroupe { get; set; }

        /// <summary>
        /// Indice/TV composant
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// SURFACE SUR LAQUELLE LES ECLAIRAGE SON 
        /// Agr,req bse  m²
        /// </summary>
        public double AGr { get; set; }

        /// <summary>
        /// S_farid-->req  m²
        /// </summary>
        public double S_farid { get; set; }

        /// <summary>
        /// S_baiefarid-->req  m²
        /// </summary>
        public double S_baiefarid { get; set; }

        /// <summary>
        /// S_plancherHaut_reno-->req ()  m²
        /// </summary>
        public double S_plancherHaut_reno { get; set; }

        /// <summary>
        /// S_baie_plancherHaut_reno-->req ()  m²
        /// </summary>
        public double S_baie_plancherHaut_reno { get; set; }

        /// <summary>
        /// Am, req base  m²
        /// </summary>
        public double Am { get; set; }

        /// <summary>
        /// Cm, req  Wh/K
        /// </summary>
        public double Cm { get; set; }

        /// <summary>
        /// Cms-->reqres T  Wh/K/m²
        /// </summary>
        public double Cms { get; set; }

        /// <summary>
        /// '...............Indicateur conso E/C1,req base 
        /// </summary>
        public int Ind_CE1_CE2 { get; set; }

        /// <summary>
        /// Httf, req base  m
        /// </summary>
        public double Httf { get; set; }

        /// <summary>
        /// Qv_survetedis-->req  m3/h/m²
        /// </summary>
        public double Qv_survetedis { get; set; }

        /// <summary>
        /// Aouvete-->req  m²
        /// </summary>
        public double Aouvete { get; set; }

        /// <summary>
        /// Baies du groupe
        /// </summary>
        public THCEX_BAIES_PROJET BAIES_PROJET { get; set; }

        /// <summary>
        /// Classe Inertie-->req base 
        /// </summary>
        public int classeInertie { get; set; }

        /// <summary>
        /// sequ'inertie
        /// </summary>
        public int classeInertie_seq { get; set; }

        /// <summary>
        /// ECLAIRAGES to PAROI_OPAQUES stay null until assigned.
        /// ThCExServicesGroupe.CreeXMLElementAPartirDe reads their Count, so all six must be set
        /// before writing.
        /// </summary>
        public THCEX_ECLAIRAGES ECLAIRAGES { get; set; }

        public THCEX_EMISSIONS EMISSIONS { get; set; }

        public THCEX_VENTILATIONS VENTILATIONS { get; set; }

        public THCEX_LINEAIRES LINEAIRES { get; set; }

        public THCEX_Paroi_opaques PAROI_OPAQUES { get; set; }
    }
}
