/*
 * Assembles one block of the Rio de Janeiro DES file from a fixed set of records and writes them
 * out in order. The constructor builds a type 10 record that wraps the type 20 and type 40
 * movement records, then a type 90 record that also gets the owning file. AppendBlock calls Append
 * on each of these in that order, between two log lines.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES.DesRioJaneiroRj.Registros;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.DES.DesRioJaneiroRj.Settings
{
    public class BlocoDesRioJaneiroRj : IBlocoGia, IBlocoArquivo
    {
        private readonly IArquivo _arquivo;
        private readonly IDesRioJaneiroRjRepository _desRioJaneiroRjStore;
        private readonly ILog _log = LogFactory.GetLog<Bloco>();
        private readonly List<IRegistroDesRioJaneiroRj> _registros = new List<IRegistroDesRioJaneiroRj>();

        public BlocoDesRioJaneiroRj(IDesRioJaneiroRjRepository desRioJaneiroRjStore, IArquivo arquivo)
        {
            _desRioJaneiroRjStore = desRioJaneiroRjStore;
            _arquivo = arquivo;
            // Must run before the next line, because Registros is built from _registros and would
            // otherwise be empty.
            AddRegistros();
            // Registros is a separate list, and AppendBlock walks _registros, so replacing or
            // editing Registros later does not change the output.
            Registros = _registros.Cast<IRegistroGia>().ToList();
        }

        private void AddRegistros()
        {
            var registroTipo10 = new RegistroTipo10(_desRioJaneiroRjStore,
                new List<IRegistroMovimentoDesRioJaneiroRj>
                {
                    new RegistroTipo20(_desRioJaneiroRjStore),
                    new RegistroTipo40(_desRioJaneiroRjStore)
                });
            _registros.Add(registroTipo10);
            _registros.Add(new RegistroTipo90(_desRioJaneiroRjStore, _arquivo));
        }

        #region Interface IBlocoGia
        public void AppendBlock(IStringBuilder stringBuilder)
        {
            _log.Info(@"Inicio da geração do bloco");
            foreach (var registro in _registros)
            {
                registro.Append(stringBuilder);
            }

            _log.Info(@"Fim da geração do bloco");
        }

        public IList<IRegistroGia> Registros { get; set; }

        #endregion
    }
}
