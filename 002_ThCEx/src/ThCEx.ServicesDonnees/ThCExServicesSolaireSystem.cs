/*
 * Converts a solar system record, with its four child collections, between THCEX_SOLAIRE_SYSTEM
 * objects and XML. CreeEntreeAPartirDe reads the scalar fields, then hands each SOLAIRE_CAPTEUR,
 * SOLAIRE_PLANCHER, SOLAIRE_STOCKAGE and SOLAIRE_CHAUFFE_EAU child to the shared service for that
 * kind. CreeXMLElementAPartirDe walks the same collections and calls the same services to write
 * each child. Access goes through one lazily created shared instance.
 */
using System.Xml.Linq;
using THCEX;

namespace ThCEx.ServicesDonnees
{
  internal class ThCExServicesSolaireSystem : ThCExServicesDonnees
  {
    static ThCExServicesSolaireSystem()
    {
    }

    private ThCExServicesSolaireSystem()
    {
    }

    /// <summary>
    /// Creates the instance on the first get and returns that same object afterwards.
    /// </summary>
    public static ThCExServicesSolaireSystem InstancePartagee
    {
      get
      {
        if ( _instance == null )
        {
          _instance = new ThCExServicesSolaireSystem();
        }

        return _instance;
      }
    }

    /// <summary>
    /// Scalars are read first: Pax as a double, and PaxAuto and the other codes as integers. The
    /// four collections are built after them.
    /// </summary>
    public THCEX_SOLAIRE_SYSTEM CreeEntreeAPartirDe( XElement element )
    {
      THCEX_SOLAIRE_SYSTEM solaireSystem = new THCEX_SOLAIRE_SYSTEM();

      solaireSystem.name = ObtientStringAPartirDe( element, "name" );
      solaireSystem.Systeme = ObtientIntAPartirDe( element, "Systeme" );
      solaireSystem.Installation = ObtientIntAPartirDe( element, "Installation" );
      solaireSystem.Reseau_solaire = ObtientIntAPartirDe( element, "Reseau_solaire" );
      solaireSystem.Pax = ObtientDoubleAPartirDe( element, "Pax" );
      solaireSystem.PaxAuto = ObtientIntAPartirDe( element, "PaxAuto" );

      // A new collection is assigned before each loop, so every collection is non-null on return
      // even when the XML holds no children of that kind.
      solaireSystem.SOLAIRES_CAPTEURS = new THCEX_SOLAIRES_CAPTEURS();

      foreach ( XElement elementCapteur in ObtientElementsAPartirDe( element, "SOLAIRE_CAPTEUR" ) )
      {
        // Each child element is parsed by the service for its kind and added in the order the
        // children are returned.
        THCEX_SOLAIRE_CAPTEUR capteur = ThCExServicesSolaireCapteur.InstancePartagee.CreeEntreeAPartirDe( elementCapteur );
        solaireSystem.SOLAIRES_CAPTEURS.Add( capteur );
      }

      solaireSystem.SOLAIRES_planchers = new THCEX_SOLAIRES_PLANCHERS();

      foreach ( XElement elementPlancher in ObtientElementsAPartirDe( element, "SOLAIRE_PLANCHER" ) )
      {
        THCEX_SOLAIRE_PLANCHER plancher = ThCExServicesSolairePlancher.InstancePartagee.CreeEntreeAPartirDe( elementPlancher );
        solaireSystem.SOLAIRES_planchers.Add( plancher );
      }

      solaireSystem.SOLAIRES_stockages = new THCEX_SOLAIRES_STOCKAGES();

      foreach ( XElement elementStockage in ObtientElementsAPartirDe( element, "SOLAIRE_STOCKAGE" ) )
      {
        THCEX_SOLAIRE_STOCKAGE stockage = ThCExServicesSolaireStockage.InstancePartagee.CreeEntreeAPartirDe( elementStockage );
        solaireSystem.SOLAIRES_stockages.Add( stockage );
      }

      solaireSystem.SOLAIRES_CHAUFFE_EAUX = new THCEX_SOLAIRES_CHAUFFE_EAUX();

      foreach ( XElement elementChauffeEau in ObtientElementsAPartirDe( element, "SOLAIRE_CHAUFFE_EAU" ) )
      {
        THCEX_SOLAIRE_CHAUFFE_EAU chauffeEau = ThCExServicesSolaireChauffeEau.InstancePartagee.CreeEntreeAPartirDe( elementChauffeEau );
        solaireSystem.SOLAIRES_CHAUFFE_EAUX.Add( chauffeEau );
      }

      return solaireSystem;
    }

    /// <summary>
    /// Children are written grouped by kind: all collectors, then floors, then storages, then water
    /// heaters, whatever their order was in the source XML. Every collection must be non-null, as
    /// CreeEntreeAPartirDe leaves them.
    /// </summary>
    public XElement CreeXMLElementAPartirDe( THCEX_SOLAIRE_SYSTEM solaireSystem )
    {
      // The root is SOLAIRE_SYSTEME; CreeEntreeAPartirDe never checks the name of the element it
      // receives.
      XElement element = new XElement( "SOLAIRE_SYSTEME" );

      element.Add( new XElement( "name", solaireSystem.name ) );
      element.Add( new XElement( "Systeme", solaireSystem.Systeme ) );
      element.Add( new XElement( "Installation", solaireSystem.Installation ) );
      element.Add( new XElement( "Reseau_solaire", solaireSystem.Reseau_solaire ) );
      element.Add( new XElement( "Pax", solaireSystem.Pax ) );
      element.Add( new XElement( "PaxAuto", solaireSystem.PaxAuto ) );

      // Each collection is indexed from 0 to Count - 1 through Item.
      for ( int indexCapteur = 0; indexCapteur < solaireSystem.SOLAIRES_CAPTEURS.Count; indexCapteur++ )
      {
        element.Add( ThCExServicesSolaireCapteur.InstancePartagee.CreeXMLElementAPartirDe( solaireSystem.SOLAIRES_CAPTEURS.Item( indexCapteur ) ) );
      }

      for ( int indexPlancher = 0; indexPlancher < solaireSystem.SOLAIRES_planchers.Count; indexPlancher++ )
      {
        element.Add( ThCExServicesSolairePlancher.InstancePartagee.CreeXMLElementAPartirDe( solaireSystem.SOLAIRES_planchers.Item( indexPlancher ) ) );
      }

      for ( int indexStockage = 0; indexStockage < solaireSystem.SOLAIRES_stockages.Count; indexStockage++ )
      {
        element.Add( ThCExServicesSolaireStockage.InstancePartagee.CreeXMLElementAPartirDe( solaireSystem.SOLAIRES_stockages.Item( indexStockage ) ) );
      }

      for ( int indexChauffeEau = 0; indexChauffeEau < solaireSystem.SOLAIRES_CHAUFFE_EAUX.Count; indexChauffeEau++ )
      {
        element.Add( ThCExServicesSolaireChauffeEau.InstancePartagee.CreeXMLElementAPartirDe( solaireSystem.SOLAIRES_CHAUFFE_EAUX.Item( indexChauffeEau ) ) );
      }

      return element;
    }

    /// <summary>
    /// Null until InstancePartagee is first read; after that it holds the one instance returned.
    /// </summary>
    private static ThCExServicesSolaireSystem _instance;
  }
}
