/*
 * Serializes a project into a PROJET XML tree and runs the calculation engine on an XML file.
 * CreeXML writes the scalar settings, then every building, then every generation, and each child
 * supplies its own element. save writes that tree to a file. Run reads none of this object's
 * settings except outpath and outfile: it loads the given file into THCEX.THCEX_PROJET, so calling
 * save on the same path first makes the run use these values.
 */
using System;
using System.Xml.Linq;
using System.Runtime.InteropServices;
using System.Reflection;

namespace THCEXPROXY
{
    [ProgId("THCEXPROXY_PROJET")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEXPROXY_PROJET
    {
        #region> variables leures et ecritures
        public string name { get; set; }
        /// <summary>
        /// Read from the executing assembly on each access, so the Version element records this
        /// proxy's assembly version rather than a stored value.
        /// </summary>
        public string version
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }
        public int calcul_projet { get; set; }
        public int calcul_ThE { get; set; }
        public string outpath { get; set; }
        public string outfile { get; set; }
        public THCEXPROXY_BATIMENTS BATIMENTS { get; set; }
        public THCEXPROXY_GENERATIONS GENERATIONS { get; set; }
        //PROJET_CARACT
        public int faisabilite { get; set; }
        public int Projet_date { get; set; }
        public int Departement { get; set; }
        public int Climat_interieur { get; set; }
        public double Altitude { get; set; }
        #endregion

        #region> consructeur
        /// <summary>
        /// Both collections start empty so CreeXML can loop over them at once; a null assigned
        /// later makes CreeXML throw.
        /// </summary>
        public THCEXPROXY_PROJET()
        {
            BATIMENTS = new THCEXPROXY_BATIMENTS();
            GENERATIONS = new THCEXPROXY_GENERATIONS();
        }
        #endregion

        #region Accesseurs HELIOS

        public XElement CreeXML()
        {
            XElement varProjet = new XElement("PROJET");
            varProjet.Add(new XElement("Name", name));
            varProjet.Add(new XElement("Version", version));
            varProjet.Add(new XElement("Calcul_projet", calcul_projet));
            // The element name Calcul_thE differs in case from the property, and XML names are
            // case sensitive for whatever reads this tree.
            varProjet.Add(new XElement("Calcul_thE", calcul_ThE));
            varProjet.Add(new XElement("Departement", Departement));
            varProjet.Add(new XElement("Projet_date", Projet_date));
            varProjet.Add(new XElement("Climat_interieur", Climat_interieur));
            varProjet.Add(new XElement("Altitude", Altitude));
            varProjet.Add(new XElement("faisabilite", faisabilite));

            for (int numBat = 0; numBat < BATIMENTS.Count; numBat++)
            {
                varProjet.Add(BATIMENTS.Item(numBat).CreeXML());
            }

            for (int numGen = 0; numGen < GENERATIONS.Count; numGen++)
            {
                varProjet.Add(GENERATIONS.Item(numGen).CreeXML());
            }

            return varProjet;
        }

        public void save(string XMLFile)
        {
            var varXmlFile = CreeXML();
            varXmlFile.Save(XMLFile);
        }

        /// <summary>
        /// permet de d'écrire le fihier de sortie avec la projet en paramètre d'entrée 
        /// </summary>
        /// <param name="XMLFile"></param>
        public void Run(string XMLFile)
        {
            THCEX.THCEX_PROJET projet = new THCEX.THCEX_PROJET();
            projet.XMLLoad(XMLFile);
            projet.outpath = outpath;
            projet.outfile = outfile;
            projet.RUN();

        }



        #endregion

    }
}
