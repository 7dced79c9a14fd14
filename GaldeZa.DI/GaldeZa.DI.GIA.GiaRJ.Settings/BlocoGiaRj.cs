/*
 * Assembles the single GIA-RJ block: a header record that wraps thirteen movement records,
 * followed by the trailer. AppendBlock writes them in that order. It passes a running counter from
 * each record to the next, so numbering carries on across records. Registros exposes the same two
 * records as IRegistroGia.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.GiaRJ.Registros;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.GIA.GiaRJ.Settings
{
    public class BlocoGiaRj : IBlocoGia
    {
        private readonly IArquivo _arquivo;
        private readonly IGiaRjStore _giaRjStore;
        private readonly List<IRegistroGiaRj> _registros = new List<IRegistroGiaRj>();
        private readonly ILog _log = LogFactory.GetLog<Bloco>();

        public BlocoGiaRj(IGiaRjStore giaRjStore, IArquivo arquivo)
        {
            _giaRjStore = giaRjStore;
            _arquivo = arquivo;
            AddRegistros();
            // This is built after AddRegistros, so it holds the header and the trailer. It is a
            // separate list, so later changes to it do not affect what AppendBlock writes.
            Registros = _registros.Cast<IRegistroGia>().ToList();
        }


        private void AddRegistros()
        {
            // Header do Fato Gerador com os respectivos registros de movimento
            var headerFatoGerador = new RegistroHeader(_giaRjStore, new List<IRegistroMovimentoGiaRj>
            {
new RegistroIdentificador(_giaRjStore),
new RegistroEntradas(_giaRjStore),
new RegistroSaidas(_giaRjStore),
new RegistroOutrosDebitos(_giaRjStore),
new RegistroEstornosCredito(_giaRjStore),
new RegistroOutrosCreditos(_giaRjStore),
new RegistroEstornosDebito(_giaRjStore),
new RegistroDeducoes(_giaRjStore),
new RegistroMovOperPrazoEspecial(_giaRjStore),
new RegistroOutrosIcmsDevido(_giaRjStore),
new RegistroEntradasInterestaduais(_giaRjStore),
new RegistroSaidasInterestaduais(_giaRjStore),
new RegistroSaidasZFMALC(_giaRjStore)
            });

            _registros.Add(headerFatoGerador);
            // The trailer goes last. It totals the file's blocks and the store's movements at the
            // moment it is written.
            _registros.Add(new RegistroTrailler(_giaRjStore, _arquivo));
        }

        public void AppendBlock(IStringBuilder stringBuilder)
        {
            _log.Info("Inicio da geração do bloco");

            var contador = 0;
            foreach (var registro in _registros)
            {
                // Each record starts from the count the previous one left behind, and its updated
                // Contador is carried forward to the next.
                registro.Contador = contador;
                registro.Append(stringBuilder);
                contador = registro.Contador;
            }

            _log.Info("Fim da geração do bloco");
        }

        public IList<IRegistroGia> Registros { get; set; }
    }
}
