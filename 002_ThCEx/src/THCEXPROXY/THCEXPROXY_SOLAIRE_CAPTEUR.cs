/*
 * Holds a solar collector's values as COM-visible properties and turns them into a SOLAIRE_CAPTEUR
 * XML element, with one child per property in the order written in CreeXML.
 */
using System.Xml.Linq;
using System.Runtime.InteropServices;

namespace THCEXPROXY
{
  [ClassInterface( ClassInterfaceType.AutoDual )]
  [ProgId( "THCEXPROXY_SOLAIRE_CAPTEUR" )]
  public class THCEXPROXY_SOLAIRE_CAPTEUR
  {
    public THCEXPROXY_SOLAIRE_CAPTEUR()
    {
    }

    public string name { get; set; }

    public double Capteur_A { get; set; }

    public double Capteur_a1 { get; set; }

    public double Capteur_Eta0 { get; set; }

    public int TypeCapteur { get; set; }
    
    public int Certifie { get; set; }

    public int Orientation { get; set; }

    public XElement CreeXML()
    {
      XElement element = new XElement( "SOLAIRE_CAPTEUR" );

      element.Add( new XElement( "name", name ) );
      element.Add( new XElement( "Capteur_A", Capteur_A ) );
      element.Add( new XElement( "Capteur_a1", Capteur_a1 ) );
      element.Add( new XElement( "Capteur_Eta0", Capteur_Eta0 ) );
      element.Add( new XElement( "TypeCapteur", TypeCapteur ) );
      element.Add( new XElement( "Orientation", Orientation ) );
      // The tag is lower-case certifie, unlike the Certifie property, and it comes after
      // Orientation; a reader matching this element by name must use that exact spelling.
      element.Add( new XElement( "certifie", Certifie ) );

      return element;
    }
  }
}
