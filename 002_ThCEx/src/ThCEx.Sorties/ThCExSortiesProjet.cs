using System;
using System.Runtime.InteropServices;

namespace ThCEx.Sorties
{
    /// <summary>
    /// COM-visible, but the constructor is internal, so COM clients can only receive an instance
    /// built by this assembly, never create one through the ProgId.
    /// </summary>
    [ProgId("ThCExSortiesProjet")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ThCExSortiesProjet
    {
        #region Constructeurs

        /// <summary>
        /// Crée un nouvelle instance.
        /// </summary>
        internal ThCExSortiesProjet()
        {
            // Both lists are created here and their setters are private, so Batiments and
            // Generations are never null and keep the same list object for the instance's
            // lifetime.
            Batiments = new ThCExSortiesBatimentListe();
            Generations = new ThCExSortiesGenerationListe();
        }

        #endregion

        #region Propriétés

        /// <summary>
        /// Obtient la version du moteur.
        /// </summary>
        public string Version
        {
            // Internal setters: outside callers, COM included, can only read these results. Only
            // this assembly fills them.
            get;
            internal set;
        }

        /// <summary>
        /// Obtient l'indice Calcul.
        /// </summary>
        public int Calcul
        {
            get;
            internal set;
        }

        /// <summary>
        /// Obtient le nom du projet.
        /// </summary>
        public string Nom
        {
            get;
            internal set;
        }

        /// <summary>
        /// Obtient la zone hiver.
        /// </summary>
        public string ZoneHiver
        {
            get;
            internal set;
        }

        /// <summary>
        /// Obtient la zone été.
        /// </summary>
        public string ZoneEte
        {
            get;
            internal set;
        }

        /// <summary>
        /// Obtient le climat.
        /// </summary>
        public string Climat
        {
            get;
            internal set;
        }

        /// <summary>
        /// Obtient la liste des batiments
        /// </summary>
        public ThCExSortiesBatimentListe Batiments
        {
            // Contents change through the list itself. The reference cannot be replaced.
            get;
            private set;
        }

        /// <summary>
        /// Obtient la liste des générations
        /// </summary>
        public ThCExSortiesGenerationListe Generations
        {
            get;
            private set;
        }

        /// <summary>
        /// Obtient le rapport écrit par le moteur
        /// </summary>
        public string Rapport
        {
            get;
            internal set;
        }

        #endregion
    }
}
