/*
 * Groups the file's DES records into one block: a header, which is handed the cancelled, emitted
 * and received movement records, and a trailer. AppendBlock writes them in that order between two
 * log lines. This order means the header's line counts are final before the trailer sums them
 * through the file's block list.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES.DesCuritibaPr.Registros;
using GaldeZa.Tipos.Log;
using IBlocoGia = GaldeZa.DI.GIA.GiaSP.IBlocoGia;
using IRegistroGia = GaldeZa.DI.GIA.GiaSP.IRegistroGia;
using RegistroGiaSp = GaldeZa.DI.GIA.GiaSP.RegistroGiaSp;

namespace GaldeZa.DI.DES.DesCuritibaPr.Settings
{
    public class BlocoDesPr : IBlocoGia
    {
        private readonly Sped.IArquivo _arquivo;
        private readonly IDesPrStore _desCuritibaStore;
        private readonly ILog _log = LogFactory.GetLog<Sped.Bloco>();
        private readonly List<IRegistroDesPr> _registros = new List<IRegistroDesPr>();

        public BlocoDesPr(IDesPrStore desPrStore, Sped.IArquivo arquivo)
        {
            _desCuritibaStore = desPrStore;
            _arquivo = arquivo;
            AddRegistros();
            // Registros is a separate list built once here, so records added to _registros later
            // would not appear in it. Each record must be castable to IRegistroGia, or
            // construction throws.
            Registros = _registros.Cast<IRegistroGia>().ToList();
        }

        private void AddRegistros()
        {
            var regHeader = new RegistroHeader(_desCuritibaStore, new List<IRegistroMovimentoDesPr>()
            {
                new RegistroCancelados(_desCuritibaStore),
                new RegistroEmitidos(_desCuritibaStore),
                new RegistroRecebidos(_desCuritibaStore)
            });

            _registros.Add(regHeader);
            // The trailer receives the file itself so it can count lines across all of the file's
            // blocks.
            _registros.Add(new RegistroTrailler(_desCuritibaStore, _arquivo));
        }

        public void AppendBlock(Sped.IStringBuilder stringBuilder)
        {
            _log.Info("Inicio da geração do bloco");
            foreach (var registro in _registros)
            {
                registro.Append(stringBuilder);
            }
            _log.Info("Fim da geração do bloco");
        }

        public IList<IRegistroGia> Registros { get; set; }
    }
}
