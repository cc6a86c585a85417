/*
 * List of NoyauSolaireCapteur items whose Surface sums every Capteur_A on each read, giving 0 when
 * empty.
 */
namespace ThCEx.Noyau
{
    using System.Collections.Generic;
    using System.Linq;

    internal class NoyauSolaireCapteursListe : List<NoyauSolaireCapteur>
    {
        public double Surface
        {
            get
            {
                return this.Sum(capteur => capteur.Capteur_A);
            }
        }
    }
}
