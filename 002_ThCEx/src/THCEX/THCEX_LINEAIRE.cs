/*
 * A COM-visible record for one linear element: every member is a plain auto-property with no
 * checks, exposed to COM clients through an AutoDual interface and its ProgId.
 */
using System.Runtime.InteropServices;
using ThCEx.ServicesDonnees;

namespace THCEX
{
  [ClassInterface( ClassInterfaceType.AutoDual )]
  [ProgId( "THCEX_LINEAIRE" )]
  public class THCEX_LINEAIRE
  {
    public THCEX_LINEAIRE()
    {
    }

    public string name { get; set; }

    public double Longueur { get; set; }

    public double Psi { get; set; }

    public double b { get; set; }

    public int Type_Lineaire_ref { get; set; }

    public int ori { get; set; }

    public double S_op_c { get; set; }

    public double S_op_e { get; set; }
  }
}
