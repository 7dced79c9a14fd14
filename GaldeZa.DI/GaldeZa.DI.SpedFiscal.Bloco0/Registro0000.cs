/*
 * Writes the 0000 record and then its children. The constructor registers fourteen fields and
 * attaches Registro0001 and Registro0990. Append fills the fields from the fiscal store, writes
 * its own line, and then hands off to each child in order. The field objects are shared between
 * SetCamposFixos and the line writer, so values must be set before AppendLine runs. Registro0990
 * receives this record as its parent.
 */
using System.Linq;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedFiscal.Bloco0
{
    /// <summary>
    /// Descrição: Identificação do contribuinte e do perfil de apresentação do arquivo.
    /// </summary>
    public class Registro0000 : Registro
    {
        private readonly IFiscalStore _storeFiscal;

        private readonly NumericoCodigoIdentificacao _codigoVersao = new NumericoCodigoIdentificacao("COD_VER", 3, true);
        private readonly Numerico _tipoEscrituracao = new Numerico("COD_FIN", 1, true, false);
        private readonly NumericoData _dataInicio = new NumericoData("DT_INI", true);
        private readonly NumericoData _dataFinal = new NumericoData("DT_FIN", true);
        private readonly Alpha _nome = new Alpha("NOME", 100, false, true);
        private readonly Alpha _cnpj = new Alpha("CNPJ", 14);
        private readonly Alpha _cpf = new Alpha("CPF", 11);
        private readonly Alpha _uf = new Alpha("UF", 2, true, true);
        private readonly Alpha _ie = new Alpha("IE", 14, false, false);
        private readonly NumericoCodigoIdentificacao _codigoMunicipio = new NumericoCodigoIdentificacao("COD_MUN", 7, true);
        private readonly Alpha _im = new Alpha("IM", 15, false, false);
        private readonly NumericoCodigoIdentificacao _suframa = new NumericoCodigoIdentificacao("SUFRAMA", 9, false);
        private readonly Alpha _perfil = new Alpha("IND_PERFIL", 1);
        private readonly Numerico _indicadorAtividade = new Numerico("IND_ATIV", 1, true, false);

        public Registro0000(IFiscalStore storeFiscal) : base("0000")
        {
            _storeFiscal = storeFiscal;
            // Fields are registered before any child record is added, and children are attached in
            // the order they will be written.
            AddFields();
            AddRecord(new Registro0001(storeFiscal));
            AddRecord(new Registro0990(this));
        }

        /// <summary>
        /// The order of registration here, not the order of assignment in SetCamposFixos, is the
        /// order the base class receives the fields. For example, IM is registered before SUFRAMA
        /// even though it is assigned after it.
        /// </summary>
        private void AddFields()
        {
            AddField(_codigoVersao);
            AddField(_tipoEscrituracao);
            AddField(_dataInicio);
            AddField(_dataFinal);
            AddField(_nome);
            AddField(_cnpj);
            AddField(_cpf);
            AddField(_uf);
            AddField(_ie);
            AddField(_codigoMunicipio);
            AddField(_im);
            AddField(_suframa);
            AddField(_perfil);
            AddField(_indicadorAtividade);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Values are read from the store on every call rather than in the constructor, so they
            // reflect the store's state at write time.
            SetCamposFixos();

            AppendLine(stringBuilder);

            // Children are written after this line, so 0001 and its subrecords follow 0000, and
            // 0990 comes last.
            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }
        }

        private void SetCamposFixos()
        {
            _codigoVersao.Value = _storeFiscal.VersaoLayoutEnum;
            _tipoEscrituracao.Value = _storeFiscal.Finalidade.To<short>();
            _dataInicio.Value = _storeFiscal.DataInicio;
            _dataFinal.Value = _storeFiscal.DataFinal;

            var estabelecimento = _storeFiscal.Estabelecimento;
            _nome.Value = estabelecimento.Nome;
            _cnpj.Value = estabelecimento.Cnpj.NoSimbols().NoSpaces();
            _cpf.Value = estabelecimento.Cpf.NoSimbols().NoSpaces();
            _uf.Value = estabelecimento.UF;
            _ie.Value = estabelecimento.IE.NoSimbols().NoSpaces();
            _codigoMunicipio.Value = estabelecimento.CodigoMunicipio;
            // An empty SUFRAMA is stored as null instead of being passed through as an empty
            // value.
            _suframa.Value = estabelecimento.Suframa.IsEmpty() ? null : estabelecimento.Suframa;
            _im.Value = estabelecimento.IM.NoSimbols().NoSpaces();

            // There is no default branch, so any other profile value leaves _perfil with whatever
            // it already held. On a first call, that is its initial value.
            switch (_storeFiscal.PerfilSpedFiscalEnum)
            {
                case PerfilSpedFiscalEnum.perfilA:
                    _perfil.Value = "A"; break;
                case PerfilSpedFiscalEnum.perfilB:
                    _perfil.Value = "B"; break;
                case PerfilSpedFiscalEnum.perfilC:
                    _perfil.Value = "C"; break;
            }

            _indicadorAtividade.Value = _storeFiscal.AtividadeSpedFiscalEnum.To<int>();
        }
    }
}
