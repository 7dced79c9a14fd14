/*
 * Assembles the DIEF PA block as a tree with one root Registro10, whose children are the other
 * record types. Every record except Registro11 receives the same store. The tree is built once in
 * the constructor. AppendBlock then asks each top-level record to append itself to the shared
 * builder, with start and end log messages around the loop.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.DiefPA.Registros;
using GaldeZa.DI.DiefPA.Settings;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.DiefPA
{
    public class BlocoDiefPa : IBlocoGia, IBlocoArquivo
    {
        private readonly IDiefPaStore _diefPaStore;
        private readonly ILog _log = LogFactory.GetLog<Bloco>();
        /// <summary>
        /// The public setter means the list can be replaced after construction, and AppendBlock
        /// writes whatever list is current when it is called.
        /// </summary>
        public IList<IRegistroGia> Registros { get; set; }

        public BlocoDiefPa(IDiefPaStore diefPaStore)
        {
            this._diefPaStore = diefPaStore;
            Registros = new List<IRegistroGia>();
            AddRecords();
        }

        /// <summary>
        /// Only Registro10 is added to Registros directly, so the remaining records reach the
        /// output only through it. A new record type must be placed in this child list to be
        /// written.
        /// </summary>
        private void AddRecords()
        {
            var registro10 = new Registro10(_diefPaStore, new List<IRegistroMovimentoGia>
            {
                new Registro11(new List<IRegistroMovimentoGia>()),
                new Registro12(_diefPaStore, new List<IRegistroMovimentoGia>()),
                new Registro14(_diefPaStore,new List<IRegistroMovimentoGia>{}),
                new Registro15(_diefPaStore,new List<IRegistroMovimentoGia>{}),
                new Registro16(_diefPaStore,new List<IRegistroMovimentoGia>{}),
                new Registro17(_diefPaStore,new List<IRegistroMovimentoGia>{}),
                new Registro18(_diefPaStore,new List<IRegistroMovimentoGia>{}),
                new Registro19(_diefPaStore,new List<IRegistroMovimentoGia>{}),
                new Registro20(_diefPaStore,new List<IRegistroMovimentoGia>{}),
                new Registro21(_diefPaStore,new List<IRegistroMovimentoGia>{}),
                new Registro23(_diefPaStore, new List<IRegistroMovimentoGia>{}),
                new Registro34(_diefPaStore,new List<IRegistroMovimentoGia>{}),
                new Registro35(_diefPaStore,new List<IRegistroMovimentoGia>{})
            });
            Registros.Add(registro10);
        }

        /// <summary>
        /// Records are written in the order of the Registros list. With the list built in the
        /// constructor, that is just the single Registro10.
        /// </summary>
        public void AppendBlock(IStringBuilder stringBuilder)
        {
            _log.Info("Inicio da geração do bloco");
            foreach (IRegistroGia registro in Registros)
            {
                registro.Append(stringBuilder);
            }
            _log.Info("Fim da geração do bloco");
        }
    }
}
