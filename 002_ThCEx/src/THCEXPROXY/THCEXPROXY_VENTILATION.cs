/*
 * Carries one ventilation system's settings as COM-visible properties and serializes them into a
 * VENTILATION XML element. The properties are plain storage. CreeXML is the only logic: it creates
 * a new element on each call and adds one child per value, in its own fixed order rather than in
 * declaration order. Several tag names differ in case or spelling from their properties, so code
 * that reads the element back must use the tags written here.
 */
using System.Xml.Linq;
using System.Runtime.InteropServices;

namespace THCEXPROXY
{
  [ProgId( "THCEXPROXY_VENTILATION" )]
  [ClassInterface( ClassInterfaceType.AutoDual )]
  public class THCEXPROXY_VENTILATION
  {
    public THCEXPROXY_VENTILATION()
    {
    }

    #region Propriétés

    public string name { get; set; }

    public int Indicateur_etancheite { get; set; }

    public int Type_ventilation { get; set; }

    public int type_ventilation_initiale { get; set; }

    public int systeme_ventilation { get; set; }

    public double Agr_v { get; set; }

    public double Meagr_v { get; set; }

    public double b_equiv_v { get; set; }

    public double QvRep_pointe { get; set; }

    public double QvRep_base { get; set; }

    public double QvSou_pointe { get; set; }

    public double QvSou_base { get; set; }
    
    public double QvBou_base { get; set; }

    public double QvBou_pointe { get; set; }

    public double QvaNomSou_occ { get; set; }

    public double QvaNomSou_inoc { get; set; }

    public double QvaNomRep_occ { get; set; }

    public double QvaNomRep_inoc { get; set; }

    public double QvaNomSou_maxi { get; set; }

    public double QvaNomSou_mini { get; set; }

    public double QvaNomSou_mini_inoc { get; set; }

    public int gestion { get; set; }

    public int Composant_ventilation { get; set; }

    public double Dugd { get; set; }

    public double Dugbh { get; set; }

    public int Id_CTA { get; set; }

    public double crdbnr { get; set; }

    public double cdep { get; set; }

    public double AireCond { get; set; }

    public double PerimetreCond { get; set; }

    public int NbConduit { get; set; }

    public int Type_reseau { get; set; }

    public double LHE { get; set; }

    public double LHP { get; set; }

    public double HMOT { get; set; }

    public double VeRef { get; set; }

    public double DZeta { get; set; }

    public string CextRef { get; set; }

    public string VitesseConduit { get; set; }

    public double Vhyb { get; set; }

    public double Thyb { get; set; }

    #endregion
    
    /// <summary>
    /// XElement converts numeric content with XmlConvert, so the output does not depend on culture:
    /// a Dugd of 0.5 is written as 0.5 even where the local decimal separator is a comma. Each call
    /// returns a new element with no parent.
    /// </summary>
    public XElement CreeXML()
    {
      XElement element = new XElement( "VENTILATION" );
      
      // The tag is capitalized Name, while the property is name.
      element.Add( new XElement( "Name", name ) );
      element.Add( new XElement( "Id_CTA", Id_CTA ) );
      // The tag is lower-case type_ventilation, although the property is Type_ventilation.
      element.Add( new XElement( "type_ventilation", Type_ventilation ) );
      element.Add( new XElement( "Meagr_v", Meagr_v ) );
      element.Add( new XElement( "b_equiv_v", b_equiv_v ) );
      element.Add( new XElement( "Agr_v", Agr_v ) );
      element.Add( new XElement( "QvRep_pointe", QvRep_pointe ) );
      element.Add( new XElement( "QvRep_base", QvRep_base ) );
      element.Add( new XElement( "QvSou_pointe", QvSou_pointe ) );
      element.Add( new XElement( "QvSou_base", QvSou_base ) );
      element.Add( new XElement( "QvBou_pointe", QvBou_pointe ) );
      element.Add( new XElement( "QvBou_base", QvBou_base ) );
      element.Add( new XElement( "Composant_ventilation", Composant_ventilation ) );
      element.Add( new XElement( "type_ventilation_initiale", type_ventilation_initiale ) );
      element.Add( new XElement( "QvaNomSou_occ", QvaNomSou_occ ) );
      element.Add( new XElement( "QvaNomSou_inoc", QvaNomSou_inoc ) );
      element.Add( new XElement( "QvaNomRep_occ", QvaNomRep_occ ) );
      element.Add( new XElement( "QvaNomRep_inoc", QvaNomRep_inoc ) );
      element.Add( new XElement( "QvaNomSou_maxi", QvaNomSou_maxi ) );
      element.Add( new XElement( "QvaNomSou_mini", QvaNomSou_mini ) );
      element.Add( new XElement( "QvaNomSou_mini_inoc", QvaNomSou_mini_inoc ) );
      element.Add( new XElement( "gestion", gestion ) );
      element.Add( new XElement( "Dugd", Dugd ) );
      element.Add( new XElement( "Thyb", Thyb ) );
      // The tag vhyb is lower case; the matching property is Vhyb.
      element.Add( new XElement( "vhyb", Vhyb ) );
      element.Add( new XElement( "crdbnr", crdbnr ) );
      element.Add( new XElement( "cdep", cdep ) );
      element.Add( new XElement( "AireCond", AireCond ) );
      element.Add( new XElement( "PerimetreCond", PerimetreCond ) );
      element.Add( new XElement( "NbConduit", NbConduit ) );
      element.Add( new XElement( "Type_reseau", Type_reseau ) );
      element.Add( new XElement( "HMOT", HMOT ) );
      element.Add( new XElement( "LHE", LHE ) );
      element.Add( new XElement( "LHP", LHP ) );
      element.Add( new XElement( "VeRef", VeRef ) );
      // The tag is spelled Dzeta, not DZeta like the property.
      element.Add( new XElement( "Dzeta", DZeta ) );
      // CextRef and VitesseConduit are strings. When one is null, XElement ignores the null
      // content and writes an empty CextRef or VitesseConduit element, so a null value and an
      // empty string produce the same output.
      element.Add( new XElement( "CextRef", CextRef ) );
      element.Add( new XElement( "VitesseConduit", VitesseConduit ) );
      element.Add( new XElement( "Indicateur_etancheite", Indicateur_etancheite ) );
      element.Add( new XElement( "systeme_ventilation", systeme_ventilation ) );
      
      return element;
    }
  }
}
