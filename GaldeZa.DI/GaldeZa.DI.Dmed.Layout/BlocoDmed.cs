/*
 * Builds the DMED block and writes it out. The constructor wraps five records that share the store
 * inside one PrincipalDmed. AppendBlock appends each top-level record to the builder in list
 * order, logging before and after.
 */
using System.Collections.Generic;
using GaldeZa.DI.Dmed.Layout.Registos;
using GaldeZa.DI.Sped;
using TaxOne.Tipos.Log;


namespace GaldeZa.DI.Dmed.Layout
{
    public class BlocoDmed : IBlocoDmed, IBlocoArquivo
    {
        private readonly ILog _log = LogFactory.GetLog<BlocoDmed>();
        private readonly IDmedStore _DmedStore;
        public BlocoDmed(IDmedStore DmedStore)
        {
            _DmedStore = DmedStore;
            // The list has to exist before AddRecords runs, since AddRecords adds to it.
            Registros = new List<IRegistroDmed>();
            AddRecords();
        }

        private void AddRecords()
        {
            // The inner list is handed to PrincipalDmed in this order: RegistroResponsavel, the
            // factory record, RegistroPrestador, RegistroMovimento, then RegistroFim. Reordering
            // it changes what PrincipalDmed receives.
            var principal = new PrincipalDmed(_DmedStore, new List<IRegistroMovimentoDmed>()
            {
                new RegistroResponsavel(_DmedStore),
                DmedFactory.CriarResponsavel(_DmedStore),
                new RegistroPrestador(),
                new RegistroMovimento(_DmedStore),
                new RegistroFim(),
            }
            );

            Registros.Add(principal);
        }
        public IList<IRegistroDmed> Registros { get; set; }
        public void AppendBlock(IStringBuilder stringBuilder)
        {
            _log.InfoFormat("Inicio da geração do bloco : [{0}]", this);

            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }
            _log.InfoFormat("Fim da geração do bloco : [{0}]", this);

        }
    }
}
