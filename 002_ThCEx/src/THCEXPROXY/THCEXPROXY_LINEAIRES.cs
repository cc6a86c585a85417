using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Runtime.InteropServices;

namespace THCEXPROXY
{
    /// <summary>
    /// COM clients see this list through a dual interface built from its public members, so
    /// renaming or reordering them changes what those clients bind to.
    /// </summary>
    [ProgId("THCEXPROXY_LINEAIRES")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEXPROXY_LINEAIRES
    {
        private List<THCEXPROXY_LINEAIRE> _lineaires;

        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="THCEXPROXY_LINEAIRES"/>.
        /// </summary>
        public THCEXPROXY_LINEAIRES()
        {
            _lineaires = new List<THCEXPROXY_LINEAIRE>();
        }

        // [ GETTERS / SETTERS ]
        // ================================

        /// <summary>
        /// Gets the nombre de lineaires.
        /// </summary>
        public int Count
        {
            get
            {
                return _lineaires.Count;
            }
        }

        /// <summary>
        /// Récupère le lineaire à l'index donnée.
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>lineaire</returns>
        public THCEXPROXY_LINEAIRE Item(int index)
        {
            // An index below zero or at least Count throws ArgumentOutOfRangeException from the
            // list.
            var lineaire = _lineaires[index];
            return lineaire;
        }

        /// <summary>
        /// Ajoute le lineaire renseigné à la liste des lineaires.
        /// </summary>
        /// <param name="lineaire">_lineaire</param>
        public void Add(THCEXPROXY_LINEAIRE lineaire)
        {
            _lineaires.Add(lineaire);
        }

        /// <summary>
        /// Supprime le lineaire à l'_index renseigné.
        /// </summary>
        /// <param name="index">Index</param>
        public void Remove(int index)
        {
            _lineaires.RemoveAt(index);
        }

        /// <summary>
        /// Supprime le lineaire de nom donné.
        /// </summary>
        /// <param name="name">Nom</param>
        public void Remove(string name)
        {
            // Only the first linear element whose name matches is removed, and duplicates stay. A
            // null name matches the first element whose name is null.
            var tr = (from l in _lineaires
                      where name == l.name
                      select l).FirstOrDefault();

            // An unknown name leaves the list unchanged and raises no error.
            if (tr != null)
            {
                _lineaires.Remove(tr);
            }
        }
    }

    /// <summary>
    /// A COM client fills these values and CreeXML writes them as one LINEAIRE element. Unset
    /// numbers are written as 0 and an unset name as an empty &lt;Name /&gt;.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("THCEXPROXY_LINEAIRE")]
    public class THCEXPROXY_LINEAIRE
    {
        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="THCEXPROXY_LINEAIRE"/>.
        /// </summary>
        public THCEXPROXY_LINEAIRE()
        { }

        // [ GETTERS / SETTERS ]
        // ================================

        /// <summary>
        /// Gets or sets le nom du linéaire.
        /// </summary>
        /// <value>Le nom</value>
        public string name
        {
            get;
            set;
        }

        /// <summary>
        /// Longueur du linéaire.
        /// </summary>
        /// <value>La longueur.</value>
        public double Longueur
        {
            // Longueur, Psi and b take any double, including a negative value or NaN; nothing here
            // checks them.
            get;
            set;
        }

        /// <summary>
        /// Psi du linéaire.
        /// </summary>
        /// <value>Le psi.</value>
        public double Psi
        {
            get;
            set;
        }

        /// <summary>
        /// Coefficient b.
        /// </summary>
        public double b
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the type linéaire ponts thermiques ref.
        /// </summary>
        /// <value>Type</value>
        public int Type_Lineaire_ref
        {
            // Type_Lineaire_ref and ori are int codes with no range check.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets l'orientation du linéaire.
        /// </summary>
        /// <value>Orientation</value>
        public int ori
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets les surfaces des ouvertures du côté chaud.
        /// </summary>
        /// <value>Surface des ouvertures du côté chaud</value>
        public double S_op_c
        {
            // S_op_c and S_op_e are stored separately and written as two elements; nothing here
            // adds them together or compares them.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets les surfaces des ouvertures du côté froid.
        /// </summary>
        /// <value>Surface des ouvertures du côté froid</value>
        public double S_op_e
        {
            get;
            set;
        }


        /// <summary>
        /// Crée le XML d'un linéaire.
        /// </summary>
        /// <returns>XML du linéaire</returns>
        public XElement CreeXML()
        {
            XElement lineaire_xml = new XElement("LINEAIRE");
            // XML principal        
            lineaire_xml.Add(new XElement("Name", name));
            // Doubles are written through XmlConvert, which always uses a dot. A length of 2.5 is
            // written as "2.5" whatever the culture.
            lineaire_xml.Add(new XElement("Longueur", Longueur));
            lineaire_xml.Add(new XElement("Psi", Psi));
            // Type_Lineaire_ref is written before b, although b is declared first. Moving a line
            // changes the order of the child elements.
            lineaire_xml.Add(new XElement("Type_Lineaire_ref", Type_Lineaire_ref));
            lineaire_xml.Add(new XElement("b", b));
            lineaire_xml.Add(new XElement("ori", ori));
            lineaire_xml.Add(new XElement("S_op_c", S_op_c));
            lineaire_xml.Add(new XElement("S_op_e", S_op_e));

            // fin de la fonction
            return lineaire_xml;
        }

    }
}
