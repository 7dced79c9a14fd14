/*
 * Writes an "H" line for each establishment in the store, and after each one lets every movement
 * record append its own lines for the same movement list. The movement list is filtered once
 * before the loop. The Contador value is passed through the movement records in turn, so the count
 * carries over from record to record and from one establishment to the next. Once every
 * establishment has been written, the shared line number is set back to 1.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.DES.DesCuritibaPr.Settings;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DES.DesCuritibaPr.Registros
{
    public class RegistroHeader : RegistroDesPr
    {
        private readonly IDesPrStore _desStore;
        private readonly List<IRegistroMovimentoDesPr> _registroMovimentos;

        private readonly NumericoDes _inscricaoMunicipal = new NumericoDes("InscricaoMunicipal", 10);
        private readonly AlphaDes _cnpj = new AlphaDes("Cnpj", 14);
        private readonly NumericoDes _cpf = new NumericoDes("Cpf", 11);
        private readonly AlphaDes _nomeRazaoSocial = new AlphaDes("NomeRazaoSocial", 100);
        private readonly AlphaDes _tipoDoArquivoEnviado = new AlphaDes("TipoDoArquivoEnviado", 1);
        private readonly AlphaDes _mesDeReferencia = new AlphaDes("MesDeReferencia", 2);
        private readonly AlphaDes _anoDeReferencia = new AlphaDes("AnoDeReferencia", 4);
        private readonly AlphaDes _brancos = new AlphaDes("Brancos", 252);
        private readonly AlphaDes _caracterFixo = new AlphaDes("CaracterFixo ", 1);

        public RegistroHeader(IDesPrStore desStore, List<IRegistroMovimentoDesPr> registroMovimentos) : base("H")
        {
            _desStore = desStore;
            _registroMovimentos = registroMovimentos;

            AddFields();
            SetCamposFixos();
            AddRecords(registroMovimentos.ToList<IRegistroGia>());
        }

        private void SetCamposFixos()
        {
            // Blank filler and the closing "." are the same on every header line, so they are set
            // once here rather than in Append.
            _brancos.Value = "";
            _caracterFixo.Value = ".";
        }

        private void AddFields()
        {
            AddField(_inscricaoMunicipal);
            AddField(_cnpj);
            AddField(_cpf);
            AddField(_nomeRazaoSocial);
            AddField(_tipoDoArquivoEnviado);
            AddField(_mesDeReferencia);
            AddField(_anoDeReferencia);
            AddField(_brancos);
            AddField(_caracterFixo);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // When DesconsiderarNotasDeCuritiba is set, movements whose CodigoIbgeMunicipio equals
            // this literal are dropped. Otherwise the store's list is passed on unchanged, and
            // every establishment below receives this same list.
            var movimentos = _desStore.DesconsiderarNotasDeCuritiba ?
                _desStore.Movimentos.Where(c => c.CodigoIbgeMunicipio != "4106902").ToList() :
                _desStore.Movimentos;

            foreach (var estabelecimento in _desStore.Estabelecimentos)
            {
                _inscricaoMunicipal.Value = estabelecimento.IM.SomenteNumeros();
                _cnpj.Value = estabelecimento.Cnpj.NoSimbols();
                _cpf.Value = estabelecimento.Cpf.SomenteNumeros();
                _nomeRazaoSocial.Value = estabelecimento.Nome;
                // TipoDeclaracao 1 writes "N"; any other value writes "T".
                _tipoDoArquivoEnviado.Value = (_desStore.TipoDeclaracao == 1 ? "N" : "T");
                // Month and year both come from DataInicio, so a start date in March gives "03"
                // and its four-digit year.
                _mesDeReferencia.Value = _desStore.DataInicio.ToString("MM");
                _anoDeReferencia.Value = _desStore.DataInicio.ToString("yyyy");

                this.AppendLine(stringBuilder);

                // Each movement record takes the header's Contador before it writes and returns
                // its updated value afterwards. Without this handoff, the count would restart for
                // every record.
                foreach (var registroMovimento in _registroMovimentos)
                {
                    registroMovimento.Contador = Contador;
                    registroMovimento.Append(stringBuilder: stringBuilder, movimentos: movimentos);
                    Contador = registroMovimento.Contador;
                }
            }

            // Because RegistroCancelados increments before writing, this reset makes the next
            // run's first cancelled line number 2.
            _desStore.NumeroDaLinha = 1;
        }
    }
}
