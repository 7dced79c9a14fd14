/*
 * Assembles the C block from a C001 record bound to the fiscal store and a C990 record that
 * receives the C001 instance, then writes them in list order between start and end log entries.
 */
using System;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class BlocoC : Bloco
    {
        private readonly ILog _log = LogFactory.GetLog<BlocoC>();
        internal static readonly String[] ModelosBlocoC = ConstantesSPEDFiscal.ModelosBlocoC;

        public BlocoC(IFiscalStore fiscalStore)
        {
            var registroC001 = new RegistroC001(fiscalStore);
            var registroC990 = new RegistroC990(registroC001);

            // C001 comes before C990 here, and AppendBlock follows this list order.
            Registros = new System.Collections.Generic.List<IRegistro>
            { registroC001, registroC990
            };
        }

        public void AppendBlock(IStringBuilder stringBuilder)
        {
            _log.InfoFormat("Inicio da geração do bloco : [{0}]", nameof(BlocoC));

            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }

            _log.InfoFormat("Fim da geração do bloco : [{0}]", nameof(BlocoC));
        }
    }
}
