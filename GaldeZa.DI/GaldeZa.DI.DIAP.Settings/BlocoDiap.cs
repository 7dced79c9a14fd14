/*
 * Builds the single DIAP block and writes its records in order. The constructor creates one
 * Principal record that owns four movement records: entries, exits, other credits and imports.
 * Principal and the two records that take the store share the same IStoreDiap. AppendBlock logs a
 * start message, asks each record in Registros to append itself to the builder, then logs an end
 * message.
 */
using System.Collections.Generic;
using GaldeZa.DI.DIAP.Registros;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.DIAP.Settings
{
    public class BlocoDiap : IBlocoDiap
    {
        private readonly IStoreDiap _storeDiap;
        private readonly ILog _log = LogFactory.GetLog<BlocoDiap>();

        public BlocoDiap(IStoreDiap storeDiap)
        {
            _storeDiap = storeDiap;
            // The list must exist before AddRecords runs, because AddRecords adds to it.
            Registros = new List<IRegistroDiap>();
            AddRecords();
        }

        private void AddRecords()
        {
            var i = new Principal(_storeDiap, new List<IRegistroMovimentoDiap>
            {
                new Entradas(),
                new Saidas(),
                new OutrosCreditos(_storeDiap),
                new Importacao(_storeDiap),
            });
            Registros.Add(i);
        }

        public IList<IRegistroDiap> Registros { get; set; }
        public void AppendBlock(IStringBuilder stringBuilder)
        {
            _log.InfoFormat("Inicio da geração do bloco : [{0}]", this);
            // Records are written in list order. Because Registros has a public setter, whatever
            // list is assigned there is what gets written.
            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }
            _log.InfoFormat("Fim da geração do bloco : [{0}]", this);
        }
    }
}
