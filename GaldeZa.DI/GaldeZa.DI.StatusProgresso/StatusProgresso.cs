/*
 * Mutable holder for TotalProgresso, ProgressoCorrente, LegendaCorrente and MensagemProgresso,
 * with no logic.
 */
namespace GaldeZa.DI.StatusProgresso
{
    public class StatusProgressoBase
    {
        public int TotalProgresso { get; set; }

        public string LegendaCorrente { get; set; }

        public string MensagemProgresso { get; set; }

        public int ProgressoCorrente { get; set; }
    }

}
