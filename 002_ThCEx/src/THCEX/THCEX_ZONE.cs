/*
 * A COM-visible data holder for a zone's settings. The constructor creates none of the
 * RESEAUX_ECS, GROUPES or CTAS collections, so they stay null until assigned. The result writer
 * reads id as the zone's output id and walks GROUPES by index alongside the result groups.
 */
namespace THCEX
{
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual),
    System.Runtime.InteropServices.ProgId("THCEX_ZONE")]
    public class THCEX_ZONE
    {
        public THCEX_ZONE()
        {

        }

        public THCEX_RESEAUX_ECS RESEAUX_ECS { get; set; }
        public string name { get; set; }
        public double q4pasurf { get; set; }
        public int nb_Logement { get; set; }
        public int Reduction_ecs { get; set; }
        public int usage { get; set; }
        public double nu { get; set; }
        public double hz { get; set; }
        public int nb_maison { get; set; }

        public int Ind_TE { get; set; }
        public int TypeProgrammateur_ch { get; set; }
        public int TypeProgrammateur_fr { get; set; }

        /// <summary>
        /// Written as the Zone element's id attribute in the result file.
        /// </summary>
        public int id { get; set; }
        public THCEX_GROUPES GROUPES { get; set; }
        public THCEX_CTAS CTAS { get; set; }

    }
}
