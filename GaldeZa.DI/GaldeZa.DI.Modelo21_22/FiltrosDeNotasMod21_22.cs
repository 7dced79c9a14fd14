/*
 * Bundles three filter flags and a date range, and derives from the flags a single StatusHistEnum
 * value that is fixed at construction.
 */
using System;

namespace GaldeZa.DI.Modelo21_22
{
    public class FiltrosDeNotasMod21_22
    {
        public bool somenteNaoImpressos { get; set; }
        public bool somentePdfNaoGerado { get; set; }
        public bool somenteNaoEnviadoPorEmail { get; set; }
        public StatusHistEnum Status { get; private set; }

        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }

        public FiltrosDeNotasMod21_22(bool somenteNaoImpressos, bool somentePdfNaoGerado, bool somenteNaoEnviadoPorEmail, DateTime DataInicial, DateTime DataFinal)
        {
            this.somenteNaoImpressos = somenteNaoImpressos;
            this.somentePdfNaoGerado = somentePdfNaoGerado;
            this.somenteNaoEnviadoPorEmail = somenteNaoEnviadoPorEmail;
            // Status is computed only here, from the flags just set, so assigning the flag
            // properties later leaves Status unchanged.
            this.AtribuirStatus();
            this.DataInicial = DataInicial;
            this.DataFinal = DataFinal;
        }

        private void AtribuirStatus()
        {
            // The checks run in order and each true flag overwrites the one before, so Enviado
            // wins over Gerado, which wins over Impresso. With all three true Status is Enviado,
            // and with none it keeps the enum's default value.
            if (this.somenteNaoImpressos)
                this.Status = StatusHistEnum.Impresso;

            if (this.somentePdfNaoGerado)
                this.Status = StatusHistEnum.Gerado;

            if (this.somenteNaoEnviadoPorEmail)
                this.Status = StatusHistEnum.Enviado;
        }
    }
}
