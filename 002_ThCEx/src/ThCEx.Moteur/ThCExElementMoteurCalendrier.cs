/*
 * Advances a calendar through a simulation by table lookup. Demarre picks a full-year or a summer
 * calendar table from the weather period in the parameters. Each CalculePasDeTemps call then reads
 * that step's row and publishes time, hour, week, day and month values through eight integer
 * links. Demarre must run before any step, because the table field is set only there. Local hours
 * are derived by adding the row's time offset to the hour values and wrapping once.
 */
using ThCEx.Parametres;
using ThCEx.Moteur.Calendrier;

namespace ThCEx.Moteur
{
  internal class ThCExElementMoteurCalendrier : ThCExElementMoteur
  {
    /// <summary>
    /// All eight links exist from construction on; each step replaces only their values, never the
    /// link objects.
    /// </summary>
    public ThCExElementMoteurCalendrier( ThCExParametresCalendrier parametres )
      : base( parametres )
    {
      this.TempsSimulation = new ThCExLienMoteur<int>();
      this.HeureDuJour = new ThCExLienMoteur<int>();
      this.HeureLocaleDuJour = new ThCExLienMoteur<int>();
      this.HeureLocaleSemaine = new ThCExLienMoteur<int>();
      this.Semaine = new ThCExLienMoteur<int>();
      this.JourDeLaSemaine = new ThCExLienMoteur<int>();
      this.JourDeLAnnee = new ThCExLienMoteur<int>();
      this.Mois = new ThCExLienMoteur<int>();
    }

    public ThCExParametresCalendrier Parametres
    {
      get
      {
        return _parametres as ThCExParametresCalendrier;
      }
    }

    public ThCExLienMoteur<int> TempsSimulation
    {
      get;
      private set;
    }

    public ThCExLienMoteur<int> HeureDuJour
    {
      get;
      private set;
    }

    public ThCExLienMoteur<int> HeureLocaleDuJour
    {
      get;
      private set;
    }

    public ThCExLienMoteur<int> HeureLocaleSemaine
    {
      get;
      private set;
    }

    public ThCExLienMoteur<int> Semaine
    {
      get;
      private set;
    }

    public ThCExLienMoteur<int> JourDeLaSemaine
    {
      get;
      private set;
    }

    public ThCExLienMoteur<int> JourDeLAnnee
    {
      get;
      private set;
    }

    public ThCExLienMoteur<int> Mois
    {
      get;
      private set;
    }

    public override void Demarre()
    {
      base.Demarre();

      if ( this.Parametres.Periode == PeriodeMeteo.PERIODE_ANNEE )
      {
        _donneesCalendrier = new ThCExDonneesCalendrierAn();
      }
      else
      {
        _donneesCalendrier = new ThCExDonneesCalendrierEte();
      }
    }

    /// <summary>
    /// The row index is the step number itself, so pasDeTemps must lie within the table's rows;
    /// columns 1 and 2 are not read here.
    /// </summary>
    public override void CalculePasDeTemps( int pasDeTemps )
    {
      base.CalculePasDeTemps( pasDeTemps );

      int tempsSimulation = _donneesCalendrier.MatriceCalendrier[ pasDeTemps, 0 ];
      int jourSemaine = _donneesCalendrier.MatriceCalendrier[ pasDeTemps, 3 ];
      int decalageHoraire = _donneesCalendrier.MatriceCalendrier[ pasDeTemps, 4 ];
      int heureDuJour = _donneesCalendrier.MatriceCalendrier[ pasDeTemps, 5 ];
      int heureDuJourSemaine = _donneesCalendrier.MatriceCalendrier[ pasDeTemps, 6 ];
      int semaine = _donneesCalendrier.MatriceCalendrier[ pasDeTemps, 7 ];
      int mois = _donneesCalendrier.MatriceCalendrier[ pasDeTemps, 8 ];
      int jourAnnee = _donneesCalendrier.MatriceCalendrier[ pasDeTemps, 9 ];

      this.TempsSimulation.ValeurDirecte = tempsSimulation;
      this.HeureDuJour.ValeurDirecte = heureDuJour;
      int heureLocaleDuJour = heureDuJour + decalageHoraire;

      // The wrap keeps 24 rather than 0. A row hour of 23 with an offset of 2 gives 25, which
      // becomes 1, while a sum of exactly 24 stays 24; only a single 24 is ever subtracted.
      if ( heureLocaleDuJour > 24 )
      {
        heureLocaleDuJour -= 24;
      }

      this.HeureLocaleDuJour.ValeurDirecte = heureLocaleDuJour;

      int heureLocaleSemaine = heureDuJourSemaine + decalageHoraire;

      // The same single wrap applies over a 168-hour week: 167 plus 2 gives 169, which is stored
      // as 1.
      if ( heureLocaleSemaine > 168 )
      {
        heureLocaleSemaine -= 168;
      }

      this.HeureLocaleSemaine.ValeurDirecte = heureLocaleSemaine;

      this.Semaine.ValeurDirecte = semaine;

      this.JourDeLaSemaine.ValeurDirecte = jourSemaine;

      this.JourDeLAnnee.ValeurDirecte = jourAnnee;

      this.Mois.ValeurDirecte = mois;
    }

    public override void Termine()
    {
      base.Termine();
    }

    private ThCExDonneesCalendrier _donneesCalendrier;
  }
}
