/*
 * Builds block B of the fiscal file from a fiscal store. The constructor creates the opening
 * record B001 and the closing record B990, giving B990 a reference to B001. AppendBlock then
 * writes each record in list order into the shared string builder.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.SpedFiscal.BlocoB
{
    public class BlocoB : Bloco
    {
        private readonly ILog _log = LogFactory.GetLog<BlocoB>();

        /// <summary>
        /// Lists of document model codes for block B. RegistroB020 filters movements with the B020
        /// list.
        /// </summary>
        internal static readonly string[] ModelosBlocoB = { "3B", "03", "99", "55" };
        internal static readonly string[] ModelosBlocoB020 = { "3B", "03", "99", "55" };
        internal static readonly string[] ModelosBlocoB030 = { "3A" };

        public BlocoB(IFiscalStore fiscalStore)
        {
            var registroB001 = new RegistroB001(fiscalStore);
            var registroB990 = new RegistroB990(registroB001);
            // The list order is the output order, so B001 must stay ahead of B990.
            Registros = new List<IRegistro>
            {
                registroB001,
                registroB990
            };
        }

        public void AppendBlock(IStringBuilder stringBuilder)
        {
            _log.InfoFormat("Inicio da geração do bloco : [{0}]", "BlocoC");
            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }
            _log.InfoFormat("Fim da geração do bloco : [{0}]", "BlocoC");
        }
    }
}
