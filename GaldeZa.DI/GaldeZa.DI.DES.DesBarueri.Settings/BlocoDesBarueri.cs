/*
 * Assembles the Barueri block as a fixed tree of records and writes it. The 200 record carries the
 * 201 and 202 movement records, and the 299 record that follows also receives the file object. All
 * records share the one repository passed in, and AppendBlock writes them in insertion order
 * between two log entries.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES.DesBarueri.Registros;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.DES.DesBarueri.Settings
{
    public class BlocoDesBarueri : IBlocoGia, IBlocoArquivo
    {
        private readonly IArquivo _arquivo;
        private readonly IDesBarueriRepository _desBarueriStore;
        private readonly ILog _log = LogFactory.GetLog<Bloco>();
        private readonly List<IRegistroDesBarueri> _registros = new List<IRegistroDesBarueri>();

        public BlocoDesBarueri(IDesBarueriRepository desBarueriStore, IArquivo arquivo)
        {
            _desBarueriStore = desBarueriStore;
            _arquivo = arquivo;
            AddRegistros();
            // Registros is filled once, after AddRegistros, as a new list cast to IRegistroGia, so
            // records added to _registros later would not appear in it.
            Registros = _registros.Cast<IRegistroGia>().ToList();
        }


        /// <summary>
        /// The list order is the output order: 200 first (and through it 201, then 202), and 299
        /// last.
        /// </summary>
        private void AddRegistros()
        {
            var tipo200 = new RegistroTipo200(_desBarueriStore, new List<IRegistroMovimentoDesBarueri>
            {
                new RegistroTipo201(_desBarueriStore),
                new RegistroTipo202(_desBarueriStore),
            });

            _registros.Add(tipo200);
            _registros.Add(new RegistroTipo299(_desBarueriStore, _arquivo));
        }

        public void AppendBlock(IStringBuilder stringBuilder)
        {
            _log.Info("Inicio da geração do bloco");
            foreach (var registro in _registros)
                registro.Append(stringBuilder);

            _log.Info("Fim da geração do bloco");
        }
        public IList<IRegistroGia> Registros { get; set; }
    }
}
