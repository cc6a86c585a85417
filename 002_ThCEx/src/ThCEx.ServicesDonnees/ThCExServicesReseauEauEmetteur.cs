/*
 * Converts water-distribution network records between THCEX_RESEAU_EAU_EMETTEUR objects and XML,
 * through one shared instance. CreeEntreeAPartirDe reads each field from a child element by tag
 * using the base class's typed readers. CreeXMLElementAPartirDe writes the same 25 tags back, so
 * output from one method uses the layout the other reads. Neither method keeps state between
 * calls; the only shared state is the lazily created instance.
 */
using System.Xml.Linq;
using THCEX;

namespace ThCEx.ServicesDonnees
{
  internal class ThCExServicesReseauEauEmetteur : ThCExServicesDonnees
  {
    static ThCExServicesReseauEauEmetteur()
    {
    }

    /// <summary>
    /// The constructor is private, so InstancePartagee is the only way to get an instance.
    /// </summary>
    private ThCExServicesReseauEauEmetteur()
    {
    }

    /// <summary>
    /// Creates the instance on the first get and returns that same object on every later get.
    /// </summary>
    public static ThCExServicesReseauEauEmetteur InstancePartagee
    {
      get
      {
        if ( _instance == null )
        {
          _instance = new ThCExServicesReseauEauEmetteur();
        }

        return _instance;
      }
    }

    /// <summary>
    /// Each property is filled from the child with the given tag, and the tag does not always match
    /// the property name: NbN fills NBN, ID_generation_ch fills Id_Generation_ch, and
    /// Circulateur_puissance_ch fills circulateur_puissance_ch. The name of the element passed in
    /// is never checked; only its children are read.
    /// </summary>
    public THCEX_RESEAU_EAU_EMETTEUR CreeEntreeAPartirDe( XElement element )
    {
      THCEX_RESEAU_EAU_EMETTEUR reseauEauEmetteur = new THCEX_RESEAU_EAU_EMETTEUR
      {
        name = ObtientStringAPartirDe( element, "Name" ),
        Grand_volume = ObtientIntAPartirDe( element, "Grand_volume" ),
        NBN = ObtientIntAPartirDe( element, "NbN" ),
        Type_reseau_distribution_ch = ObtientIntAPartirDe( element, "Type_reseau_distribution_ch" ),
        Type_reseau_distribution_fr = ObtientIntAPartirDe( element, "Type_reseau_distribution_fr" ),
        ClasseIsolant_int_ch = ObtientIntAPartirDe( element, "ClasseIsolant_int_ch" ),
        ClasseIsolant_ext_ch = ObtientIntAPartirDe( element, "ClasseIsolant_ext_ch" ),
        ClasseIsolant_int_fr = ObtientIntAPartirDe( element, "ClasseIsolant_int_fr" ),
        ClasseIsolant_ext_fr = ObtientIntAPartirDe( element, "ClasseIsolant_ext_fr" ),
        Temp_distribution_ch = ObtientIntAPartirDe( element, "Temp_distribution_ch" ),
        Temp_distribution_fr = ObtientIntAPartirDe( element, "Temp_distribution_fr" ),
        Circulateur_presence_ch = ObtientIntAPartirDe( element, "Circulateur_presence_ch" ),
        Circulateur_presence_fr = ObtientIntAPartirDe( element, "Circulateur_presence_fr" ),
        circulateur_puissance_ch = ObtientDoubleAPartirDe( element, "Circulateur_puissance_ch" ),
        circulateur_puissance_fr = ObtientDoubleAPartirDe( element, "Circulateur_puissance_fr" ),
        Circulateur_vitesse_ch = ObtientIntAPartirDe( element, "Circulateur_vitesse_ch" ),
        Circulateur_vitesse_fr = ObtientIntAPartirDe( element, "Circulateur_vitesse_fr" ),
        Gestion_Dis_ch = ObtientIntAPartirDe( element, "Gestion_Dis_ch" ),
        Lvc_ch = ObtientIntAPartirDe( element, "Lvc_ch" ),
        Lvc_fr = ObtientIntAPartirDe( element, "Lvc_fr" ),
        Sans_Pertes_fr = ObtientIntAPartirDe( element, "Sans_Pertes_fr" ),
        Sans_Pertes_ch = ObtientIntAPartirDe( element, "Sans_Pertes_ch" ),
        Id_Generation_ch = ObtientIntAPartirDe( element, "ID_generation_ch" ),
        Id_Generation_fr = ObtientIntAPartirDe( element, "ID_generation_fr" ),
        Ind_VC_HVC = ObtientIntAPartirDe( element, "Ind_VC_HVC" )
      };

      return reseauEauEmetteur;
    }

    /// <summary>
    /// Writes exactly the tags that CreeEntreeAPartirDe reads, under a root named
    /// RESEAU_DISTRIBUTION. XElement formats the doubles through XmlConvert, so the output does not
    /// depend on culture.
    /// </summary>
    public XElement CreeXMLElementAPartirDe( THCEX_RESEAU_EAU_EMETTEUR reseauEauEmetteur )
    {
      XElement element = new XElement( "RESEAU_DISTRIBUTION" );

      element.Add( new XElement( "Name", reseauEauEmetteur.name ) );
      element.Add( new XElement( "Grand_volume", reseauEauEmetteur.Grand_volume ) );
      element.Add( new XElement( "NbN", reseauEauEmetteur.NBN ) );
      element.Add( new XElement( "Type_reseau_distribution_ch", reseauEauEmetteur.Type_reseau_distribution_ch ) );
      element.Add( new XElement( "Type_reseau_distribution_fr", reseauEauEmetteur.Type_reseau_distribution_fr ) );
      element.Add( new XElement( "ClasseIsolant_int_ch", reseauEauEmetteur.ClasseIsolant_int_ch ) );
      element.Add( new XElement( "ClasseIsolant_ext_ch", reseauEauEmetteur.ClasseIsolant_ext_ch ) );
      element.Add( new XElement( "ClasseIsolant_int_fr", reseauEauEmetteur.ClasseIsolant_int_fr ) );
      element.Add( new XElement( "ClasseIsolant_ext_fr", reseauEauEmetteur.ClasseIsolant_ext_fr ) );
      element.Add( new XElement( "Temp_distribution_ch", reseauEauEmetteur.Temp_distribution_ch ) );
      element.Add( new XElement( "Temp_distribution_fr", reseauEauEmetteur.Temp_distribution_fr ) );
      element.Add( new XElement( "Circulateur_presence_ch", reseauEauEmetteur.Circulateur_presence_ch ) );
      element.Add( new XElement( "Circulateur_presence_fr", reseauEauEmetteur.Circulateur_presence_fr ) );
      // The two Circulateur_puissance values are the only doubles in this record, and they are
      // read back with the double reader; every other field except the name is an integer.
      element.Add( new XElement( "Circulateur_puissance_ch", reseauEauEmetteur.circulateur_puissance_ch ) );
      element.Add( new XElement( "Circulateur_puissance_fr", reseauEauEmetteur.circulateur_puissance_fr ) );
      element.Add( new XElement( "Circulateur_vitesse_ch", reseauEauEmetteur.Circulateur_vitesse_ch ) );
      element.Add( new XElement( "Circulateur_vitesse_fr", reseauEauEmetteur.Circulateur_vitesse_fr ) );
      element.Add( new XElement( "Gestion_Dis_ch", reseauEauEmetteur.Gestion_Dis_ch ) );
      element.Add( new XElement( "Lvc_ch", reseauEauEmetteur.Lvc_ch ) );
      element.Add( new XElement( "Lvc_fr", reseauEauEmetteur.Lvc_fr ) );
      element.Add( new XElement( "Sans_Pertes_fr", reseauEauEmetteur.Sans_Pertes_fr ) );
      element.Add( new XElement( "Sans_Pertes_ch", reseauEauEmetteur.Sans_Pertes_ch ) );
      element.Add( new XElement( "ID_generation_ch", reseauEauEmetteur.Id_Generation_ch ) );
      element.Add( new XElement( "ID_generation_fr", reseauEauEmetteur.Id_Generation_fr ) );
      element.Add( new XElement( "Ind_VC_HVC", reseauEauEmetteur.Ind_VC_HVC ) );

      return element;
    }

    /// <summary>
    /// Holds the shared instance; it stays null until InstancePartagee is first read.
    /// </summary>
    private static ThCExServicesReseauEauEmetteur _instance;
  }
}
