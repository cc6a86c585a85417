/*
 * Plain settable parameters: a base heating temperature and a weather period, with no logic.
 */
namespace ThCEx.Parametres
{
  class ThCExParametresReseauEauEmetteur : ThCExParametres
  {
    public ThCExParametresReseauEauEmetteur()
    {
    }

    public double TemperatureBaseChauffage
    {
      get;
      set;
    }

    public PeriodeMeteo Periode { get; set; }
  }
}
