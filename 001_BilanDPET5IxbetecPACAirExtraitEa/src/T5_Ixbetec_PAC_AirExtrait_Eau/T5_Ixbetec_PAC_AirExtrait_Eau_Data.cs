/*
 * A data record for a heat pump that extracts heat from air into water, made visible to the host
 * through a MEF export and serialized to XML under the root element named in its attribute. Most
 * properties are plain auto-properties whose CSTB_Data_Property attributes carry a title, a
 * default value and sometimes bounds or a unit, and their setters do no checks of their own. A few
 * members return fixed identifiers. Theta_max_av_IGen derives a downstream temperature ceiling
 * from the heating and hot-water limit settings. Explicit interface members forward Index and Name
 * to the base class.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel.Composition;

using CSTB_Data;
using RT2012.Extensions;
using RT2012.Extensions.Enums;

namespace T5_Ixbetec_PAC_AirExtrait_Eau
{
    /// <summary>
    /// T5_Ixbetec_PAC_AirExtrait_Eau data class
    /// </summary>
    [Export(typeof(IData_Source_Ballon_Base_Extension))]
    [XmlRoot("T5_Ixbetec_PAC_AirExtrait_Eau")]
    public class T5_Ixbetec_PAC_AirExtrait_Eau_Data : Data_Object_Base, IData_Source_Ballon_Base_Extension
    {

        #region Constructor and destructor

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public T5_Ixbetec_PAC_AirExtrait_Eau_Data()
            : base()
        {


        }

        #endregion

        #region Destructor

        /// <summary>
        /// Destructor
        /// </summary>
        ~T5_Ixbetec_PAC_AirExtrait_Eau_Data()
        {


        }

        #endregion

        #endregion

        #region Properties


        #region Générique

        /// <summary>
        /// Rdim has a default of 1 and a lower bound of 1, both given only as attribute strings, so
        /// a value set in code is accepted as it is.
        /// </summary>
        [CSTB_Data_Property(Title = "Nombre de générateurs identiques", Value = "1", Min = "1")]
        public Int32 Rdim
        {
            get;
            set;
        }

        /// <summary>
        /// The heating and hot-water priority indices share the same default and minimum of 1.
        /// </summary>
        [CSTB_Data_Property(Title = "Indice de priorité en Chauffage", Value = "1", Min = "1")]
        public Int32 Idpriorite_Ch
        {
            get;
            set;
        }

        [CSTB_Data_Property(Title = "Indice de priorité en Ecs", Value = "1", Min = "1")]
        public Int32 Idpriorite_Ecs
        {
            get;
            set;
        }

        #endregion

        #region Identifiants de liaisons

        /// <summary>
        /// This property uses CSTB_Data_Link rather than CSTB_Data_Property, so it carries a link
        /// path and has no default or bounds.
        /// </summary>
        [CSTB_Data_Link(Title = "Identifiant de la source amont", Link = "projet/generation/source_amont")]
        public Int32 Id_Source_Amont
        {
            get;
            set;
        }

        #endregion

        #region Performances à pleine charge

        /// <summary>
        /// The default is 2, which the title gives as a declared value, so Val_Cop_Ch and
        /// Val_Pabs_Ch below apply unless another status is chosen.
        /// </summary>
        [CSTB_Data_Property(Title = "Statut de la valeur pivot en chauffage,0: valeur certifiée, 1:valeur justifiée, 2: valeur déclarée", Value = "2")]
        [CSTB_Data_Group("Performances à pleine charge")]
        public E_Valeur_Certifie_Justifiee_Declaree Statut_Val_Pivot_Ch
        {
            get;
            set;
        }

        [CSTB_Data_Property(Title = "Valeur pivot déclarée de la performance (COP ou EER) en chauffage des machines lorsqu’il n’y a pas de performance certifiée ou justifiée", Value = "0", Min = "0")]
        public Double Val_Cop_Ch
        {
            get;
            set;
        }
        /// <summary>
        /// This is the only full-load heating value with a unit (kW), and its minimum is 0.
        /// </summary>
        [CSTB_Data_Property(Title = "Valeur pivot déclarée de la puissance absorbée des machines en chauffage lorsqu’il n’y a pas de performance certifiée ou justifiée", Unit = "kW", Value = "0", Min = "0")]
        public Double Val_Pabs_Ch
        {
            get;
            set;
        }
        [CSTB_Data_Property(Title = "Statut de la valeur pivot en ECS,0: valeur certifiée, 1:valeur justifiée, 2: valeur déclarée", Value = "2")]
        public E_Valeur_Certifie_Justifiee_Declaree Statut_Val_Pivot_Ecs
        {
            get;
            set;
        }

        [CSTB_Data_Property(Title = "Valeur pivot déclarée de la performance (COP ou EER) en ECS des machines lorsqu’il n’y a pas de performance certifiée ou justifiée", Value = "0", Min = "0")]
        public Double Val_Cop_ECS
        {
            get;
            set;
        }
        [CSTB_Data_Property(Title = "Valeur pivot déclarée de la puissance absorbée des machines en ECS lorsqu’il n’y a pas de performance certifiée ou justifiée", Unit = "kW", Value = "0", Min = "0")]
        public Double Val_Pabs_ECS
        {
            get;
            set;
        }
        #endregion

        #region Températures limites de fonctionnement

        /// <summary>
        /// Any value other than E_Lim_T.Pas_de_limite makes Theta_Max_Av_Ch count in
        /// Theta_max_av_IGen.
        /// </summary>
        [CSTB_Data_Property(Title = "Arrêt de la machine dû aux limites des températures des sources en Chauffage", Value = "1")]
        [CSTB_Data_Group("Températures limites de fonctionnement")]
        public E_Lim_T Lim_Theta_Ch
        {
            get;
            set;
        }

        /// <summary>
        /// The default of 0 matters: once the heating limit is active, a value left unset caps
        /// Theta_max_av_IGen at 0.
        /// </summary>
        [CSTB_Data_Property(Title = "Température maximale aval au delà de laquelle la machine ne peut plus fonctionner en Chauffage", Unit = "°C", Value = "0", Min = "0")]
        public Double Theta_Max_Av_Ch
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike the downstream maximum, no Min is declared, so the attribute allows negative
        /// upstream temperatures.
        /// </summary>
        [CSTB_Data_Property(Title = "Température minimale amont en-dessous de laquelle la machine ne peut plus fonctionner en Chauffage", Unit = "°C", Value = "0")]
        public Double Theta_Min_Am_Ch
        {
            get;
            set;
        }
        /// <summary>
        /// This plays the same role for hot water as Lim_Theta_Ch does for heating, and controls
        /// whether Theta_Max_Av_Ecs counts in Theta_max_av_IGen.
        /// </summary>
        [CSTB_Data_Property(Title = "Arrêt de la machine dû aux limites des températures des sources en ecs", Value = "1")]
        [CSTB_Data_Group("Températures limites de fonctionnement")]
        public E_Lim_T Lim_Theta_Ecs
        {
            get;
            set;
        }

        [CSTB_Data_Property(Title = "Température maximale aval au delà de laquelle la machine ne peut plus fonctionner en Ecs", Unit = "°C", Value = "0", Min = "0")]
        public Double Theta_Max_Av_Ecs
        {
            get;
            set;
        }

        [CSTB_Data_Property(Title = "Température minimale amont en-dessous de laquelle la machine ne peut plus fonctionner en Ecs", Unit = "°C", Value = "0")]
        public Double Theta_Min_Am_Ecs
        {
            get;
            set;
        }

        #endregion

        #region Fonctionnement à charge réelle
        [CSTB_Data_Property(Title = "Valeurs déclarées et par défaut", Value = "1")]
        [CSTB_Data_Group("Fonctionnement à charge réelle")]
        public RT_Valeur_Declaree_Defaut Valeur_Declaree_Defaut_Fonc_Continu_Ch
        {
            get;
            set;
        }
        [CSTB_Data_Property(Title = "Statut des valeurs utilisées pour paramétrer le fonctionnement continu en mode chauffage", Value = "0")]
        public E_Valeur_Certifie_Justifiee_Declaree Statut_Fonctionnement_Continu_Ch
        {
            get;
            set;
        }

        /// <summary>
        /// The attribute bounds LRcontmin_Ch to the range 0 to 1, as a load rate.
        /// </summary>
        [CSTB_Data_Property(Title = "Taux minimal de charge en fonctionnement continu en chauffage", Value = "0", Min = "0", Max = "1")]
        public Double LRcontmin_Ch
        {
            get;
            set;
        }

        /// <summary>
        /// The correction factor may go up to 2, so at LRcontmin it can raise the performance as
        /// well as lower it.
        /// </summary>
        [CSTB_Data_Property(Title = "Correction performance en fonction de la charge à LRcontmin en chauffage", Value = "0", Min = "0", Max = "2")]
        public Double CCP_LRcontmin_Ch
        {
            get;
            set;
        }

        [CSTB_Data_Property(Title = "Valeurs déclarées et par défaut du Taux", Value = "1")]
        public RT_Valeur_Declaree_Defaut Valeur_Declaree_Defaut_Taux_Ch
        {
            get;
            set;
        }

        [CSTB_Data_Property(Title = "Statut du Taux au mode chauffage", Value = "0")]
        public E_Valeur_Certifie_Justifiee_Declaree Statut_Taux_Ch
        {
            get;
            set;
        }

        /// <summary>
        /// This is a fraction between 0 and 1 of the total electric power, given over to
        /// auxiliaries in heating.
        /// </summary>
        [CSTB_Data_Property(Title = "Part de la puissance électrique des auxiliaires dans la puissance électrique totale en chauffage", Value = "0", Min = "0", Max = "1")]
        public Double Taux_Ch
        {
            get;
            set;
        }

        #endregion

        #endregion

        #region RT IData_Generateur_Thermodynamique Membres

        /// <summary>
        /// There is no setter, so the downstream and upstream fluids are the same for every
        /// instance and are not read from the data.
        /// </summary>
        public E_Id_Fluide Id_Fl_Aval
        {
            get { return E_Id_Fluide.Fl_ElecWater; }
        }

        public RT_Id_Fl_Amont Id_Fl_Amont
        {
            get { return RT_Id_Fl_Amont.Fl_Air; }
        }


        /// <summary>
        /// Unlike the properties above, this has no attribute and no initializer, so it stays null
        /// until something assigns it.
        /// </summary>
        public Double[] Val_Temp_Aval
        {
            get;
            set;
        }

        #endregion

        #region IData_Generateur_Thermodynamique Membres

        /// <summary>
        /// The operating mode is fixed to continuous on/off and is not configurable.
        /// </summary>
        public RT_Types_Fonctionnements_Generateur Id_Fou_Gen
        {
            get { return RT_Types_Fonctionnements_Generateur.Fou_Cont_ON_OFF; }
        }

        #endregion

        #region Ballon

        /// <summary>
        /// The getter takes the lowest of the active limits. With heating limited at 55 and hot
        /// water at 65 it returns 55. With only hot water limited at 65 it returns 65. With neither
        /// limited it returns 100.
        /// </summary>
        public double Theta_max_av_IGen
        {
            get
            {
                // 100.0 is the result when both limits are Pas_de_limite, because neither Math.Min
                // call runs in that case.
                Double resultat = 100.0;
                if (Lim_Theta_Ch != E_Lim_T.Pas_de_limite)
                    resultat = Math.Min(resultat, Theta_Max_Av_Ch);
                if (Lim_Theta_Ecs != E_Lim_T.Pas_de_limite)
                    resultat = Math.Min(resultat, Theta_Max_Av_Ecs);

                return resultat;
            }
        }

        #endregion


        #region IRT_Data_Generateur Membres

        /// <summary>
        /// This is a read-only view for IRT_Data_Generateur, returning base.Index unchanged.
        /// </summary>
        Int32 IRT_Data_Generateur.Index
        {
            get { return base.Index; }
        }

        String IRT_Data_Generateur.Name
        {
            get { return base.Name; }
        }

        #endregion

        #region ICOMETH_Data_Generateur Membres

        /// <summary>
        /// The ICOMETH_Data_Generateur version also has a setter that writes to base.Index, so a
        /// value set here is what IRT_Data_Generateur.Index then returns.
        /// </summary>
        Int32 ICOMETH_Data_Generateur.Index
        {
            get
            {
                return base.Index;
            }
            set
            {
                base.Index = value;
            }
        }

        /// <summary>
        /// Name follows the same pattern: it is settable through ICOMETH_Data_Generateur and
        /// read-only through IRT_Data_Generateur, and both use base.Name.
        /// </summary>
        String ICOMETH_Data_Generateur.Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        #endregion

    }
}
