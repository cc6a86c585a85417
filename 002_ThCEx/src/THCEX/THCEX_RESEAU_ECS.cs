using System;
using System.Runtime.InteropServices;

namespace THCEX
{
    /// <summary>
    /// COM data holder with no range checks; ratio_ecs and Lvc are stored as given.
    /// ID_generation_ecs is a plain int and is not checked against any generator.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("THCEX_RESEAU_ECS")]
    public class THCEX_RESEAU_ECS
    {
        /// <summary>
        /// A parameterless public constructor is required for creation through the ProgId.
        /// </summary>
        public THCEX_RESEAU_ECS()
        {
        }

        /// <summary>
        /// Nom-->req base  lpsz
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Indice/TV composant
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// ID_GE_ECS-->Generateur_ECS.id,req bse
        /// </summary>
        public int ID_generation_ecs { get; set; }

        /// <summary>
        /// ratio_ecs--> Ratio utilisation de ecs,req base 0 <sup>1</sup>= x <sup>1</sup>= 1,
        /// </summary>
        public double ratio_ecs { get; set; }

        /// <summary>
        /// Type de distribution ECS
        /// </summary>
        public int Type_distribution_ecs { get; set; }

        /// <summary>
        /// Nb_rese-->Ident dans DTU
        /// </summary>
        public int NBN { get; set; }

        /// <summary>
        /// Lvc-->Ident dans DTU ,req base 0 <sup>1</sup>= Lvc &lt; 200 <sup>2</sup>= 200 &lt;= Lvc &lt; 300 <sup>3</sup>= 300 &lt;= Lvc &lt; 400 <sup>4</sup>= 400 &lt;= Lvc &lt; 500 <sup>5</sup>= 500 &lt;= Lvc <sup>6</sup>= Inconnu
        /// </summary>
        public double Lvc { get; set; }

        /// <summary>
        /// Pn_C-->req base  W/ml
        /// </summary>
        public double Pcirc_ecs { get; set; }
    }
}
