/*
 * Builds the record tree for one DAI file block: a header record that wraps a single detail
 * record, which in turn carries a secondary IPTU record, all reading from one DaiStore built from
 * the registration. AppendBlock then writes the top-level records in list order, passing a running
 * record counter from one record to the next.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.DAI.GeracaoDeArquivo
{
    class BlocoDai : IBlocoDai, IBlocoArquivo
    {
        private DaiSpCadastro _daiSpCadastro;
        private IArquivo daiSpArquivo;
        private readonly List<IRegistros> _registros;

        public BlocoDai(DaiSpCadastro daiSpCadastro, IArquivo daiSpArquivo)
        {
            _daiSpCadastro = daiSpCadastro;
            this.daiSpArquivo = daiSpArquivo;
            _registros = new List<IRegistros>();
            AdicionarRegistros();
        }

        private void AdicionarRegistros()
        {
            var daiStore = new DaiStore(_daiSpCadastro);
            List<IRegistrosMovimentoDai> registroDaiMaster = new List<IRegistrosMovimentoDai>();
            var daiRegistroIptuSecundario = new DaiRegistroIptuSecundario();
            var daiDetail = new DaiRegistroDetalhe(daiStore,daiRegistroIptuSecundario);
            registroDaiMaster.Add(daiDetail);
            var daiHeader = new DaiHeader(daiStore,registroDaiMaster);
            _registros.Add(daiHeader);
        }
        public void AppendBlock(IStringBuilder stringBuilder)
        {
            // The counter is handed to each record before Append and read back afterwards, so
            // numbering continues across records instead of restarting at zero for each one.
            int contador = 0;
            foreach (var registro in _registros)
            {
                registro.Contador = contador;
                ((IRegistroDaiSp)registro).Append(stringBuilder, null);
                contador = registro.Contador;
            }
        }
    }
}
