/*
 * Builds a fixed tree of DCTF record writers once, at construction, and writes it out on request.
 * The constructor keeps the shared store and the owning file. AddRecords then fills Registros with
 * two top-level entries: a header and a trailer. The header's children are R01, R02 and R03, R10
 * (holding R11 and R12), and R20 (holding R30, which holds R31). AppendBlock logs, has each
 * top-level record append itself to the given builder in list order, and logs again. All records
 * share one store instance, so they read whatever it holds when AppendBlock runs.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using System.Linq;
using GaldeZa.DI.DCTF.Layout.Registros;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.DCTF.Layout
{
    public class BlocoDctf : IBlocoDctf
    {
        /// <summary>
        ///     Grava e le Dados segundo a norma.
        /// </summary>
        private readonly IDctfStore _dctfStore;

        private readonly DctfArquivo _dctfArquivo;

        private readonly ILog _log = LogFactory.GetLog<BlocoDctf>();

        public BlocoDctf(IDctfStore dctfStore, DctfArquivo arquivo)
        {
            this._dctfStore = dctfStore;
            this._dctfArquivo = arquivo;

            // Registros is only filled here; without this call AppendBlock would iterate a null
            // list and throw.
            AddRecords();
        }

        #region IBloco Members

        /// <summary>
        ///     Lista de Registros Contabeis
        /// </summary>
        public IList<IRegistroDctf> Registros { get; set; }

        public void AppendBlock(IStringBuilder stringBuilder)
        {
            _log.InfoFormat("Inicio da geração do bloco : [{0}]", this);

            // Records append in list order, so the header's Append always runs before the
            // trailer's.
            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }

            _log.InfoFormat("Fim da geração do bloco : [{0}]", this);
        }

        #endregion

        /// <summary>
        ///     Monta a Hierarquia de Registros com os Itens
        /// </summary>
        private void AddRecords()
        {
            Registros = new List<IRegistroDctf>();

            var registroHeader = new RegistroHeader(_dctfStore, new List<IRegistroMovimentoDctf>
            {
                new RegistroR01(_dctfStore),
                new RegistroR02(_dctfStore),
                new RegistroR03(_dctfStore),
                new RegistroR10(_dctfStore, new List<IRegistroMovimentoDctf>()
                {
                    new RegistroR11(_dctfStore),
                    new RegistroR12(_dctfStore),
                }),
                new RegistroR20(_dctfStore, new List<IRegistroMovimentoDctfTrim>()
                {
                    new RegistroR30(_dctfStore, new List<IRegistroMovimentoDctfTrim>
                    {
                        new RegistroR31(_dctfStore),
                    })
                })
            });

            Registros.Add(registroHeader);
            // Only the trailer receives the file object as well as the store.
            Registros.Add(new RegistroTrailler(_dctfStore, _dctfArquivo));
        }
    }
}
